namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    public interface IIncrementLoginFailuresCommand
    {
        void Execute(string userId);
    }
}
