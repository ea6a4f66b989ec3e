namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IDeleteAgentRetentionSettingsCommand
    {
        void Execute(uint agentRetentionSettingsId);
    }
}
