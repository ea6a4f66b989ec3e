using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    public interface ICreateAgentUpgradeCommand
    {
        void Execute(AgentUpgradeDto dto);
    }
}
