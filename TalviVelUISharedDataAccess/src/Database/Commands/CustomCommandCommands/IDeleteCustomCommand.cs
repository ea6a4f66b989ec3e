namespace TalviVel.UI.Shared.DataAccess.Database.Commands.CustomCommandCommands
{
    public interface IDeleteCustomCommand
    {
        void Execute(System.Guid commandId, System.Guid agentId);
    }
}
