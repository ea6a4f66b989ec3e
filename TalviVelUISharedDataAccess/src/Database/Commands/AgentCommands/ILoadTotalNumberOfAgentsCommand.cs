namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ILoadTotalNumberOfAgentsCommand
    {
        int Execute(bool excludeOfflineAgents);
    }
}
