/*
 * Saves a new company agent upgrade by converting the business object to its DTO and passing it to
 * the injected data-access object.
 */
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.RepositoryAccess;

namespace TalviVel.UI.Shared.Business.Repositories
{
    public class CompanyAgentUpgradeRepository : ICompanyAgentUpgradeRepository
    {
        private readonly IDatabaseCompanyAgentUpgradeRepositoryAccess repositoryAccess;

        public CompanyAgentUpgradeRepository(IDatabaseCompanyAgentUpgradeRepositoryAccess repositoryAccess)
        {
            this.repositoryAccess = repositoryAccess;
        }

        /// <summary>
        /// The ToDto conversion runs before the data layer is called, so any exception it throws
        /// means nothing is written.
        /// </summary>
        public void CreateCompanyAgentUpgrade(CompanyAgentUpgrade upgrade)
        {
            CompanyAgentUpgradeDto upgradeDto = upgrade.ToDto();
            repositoryAccess.CreateCompanyAgentUpgrade(upgradeDto); 
        }
    }
}
