/*
 * Creates a company agent upgrade record.
 */
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Repositories
{
    public interface ICompanyAgentUpgradeRepository
    {
        void CreateCompanyAgentUpgrade(CompanyAgentUpgrade upgrade);
    }
}
