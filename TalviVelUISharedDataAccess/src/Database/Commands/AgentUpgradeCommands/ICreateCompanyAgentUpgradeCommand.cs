using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    public interface ICreateCompanyAgentUpgradeCommand
    {
        void Execute(CompanyAgentUpgradeDto dto);
    }
}
