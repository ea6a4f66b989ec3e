namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IValidateJobScheduleCommand
    {
        bool Execute(string identifier);
    }
}
