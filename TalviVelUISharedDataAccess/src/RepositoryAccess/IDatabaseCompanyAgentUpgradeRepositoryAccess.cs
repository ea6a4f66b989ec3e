/*
 * Declares one operation that creates a company agent upgrade from a CompanyAgentUpgradeDto and
 * returns nothing.
 */
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
    public interface IDatabaseCompanyAgentUpgradeRepositoryAccess
    {
        void CreateCompanyAgentUpgrade(CompanyAgentUpgradeDto companyAgentUpgradeDto);
    }
}
