namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentGroupCommands
{
    public interface IDeleteAgentGroupCommand
    {
        void Execute(System.Guid agentGroupId);
    }
}
