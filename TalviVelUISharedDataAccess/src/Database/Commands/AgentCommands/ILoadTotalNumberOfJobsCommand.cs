namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ILoadTotalNumberOfJobsCommand
    {
        int Execute();
    }
}
