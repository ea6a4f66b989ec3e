namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    public interface ICreateTempAuthTokenCommand
    {
        System.Guid Execute(string userName, int lifeTimeInSeconds);
    }
}
