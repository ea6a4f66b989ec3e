namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentGroupCommands
{
    public interface ISaveAgentGroupCommand
    {
        System.Guid Execute(DataTransferObjects.AgentGroupDto agentGroup);
    }
}
