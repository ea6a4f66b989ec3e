using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Loads the direct child companies of a company.
    /// </summary>
    public class LoadChildCompaniesCommand : LoadCompanyCommandBase, ILoadChildCompaniesCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadChildCompaniesCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public ICollection<CompanyDto> Execute(Guid parentCompanyId)
        {
            using (var dataContextAccess = this.databaseFactory.GetUserManagementDataContext())
            {
                var dataLoadOptions = new DataLoadOptions();
                dataLoadOptions.LoadWith<Company>(c => c.VaultProfiles);
                dataContextAccess.DataContext.LoadOptions = dataLoadOptions;

                var gracePeriod = GetScheduledVaultDeletionGracePeriod(dataContextAccess);
                return dataContextAccess.GetTable<Company>().Where(c => c.ParentCompanyID == parentCompanyId).ToList()
                    .Select(company => new CompanyDto(company, gracePeriod)).ToList();
            }
        }
    }
}
