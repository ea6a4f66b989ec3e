using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Loads every company, each with its direct child companies.
    /// </summary>
    public class LoadCompaniesCommand : LoadCompanyCommandBase, ILoadCompaniesCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadCompaniesCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public ICollection<CompanyDto> Execute()
        {
            using (var dataContextAccess = this.databaseFactory.GetUserManagementDataContext())
            {
                var dataLoadOptions = new DataLoadOptions();
                dataLoadOptions.LoadWith<Company>(c => c.VaultProfiles);
                dataContextAccess.DataContext.LoadOptions = dataLoadOptions;

                var gracePeriod = GetScheduledVaultDeletionGracePeriod(dataContextAccess);
                var companies = dataContextAccess.GetTable<Company>().ToList();
                return companies.Select(company => new CompanyDto(company, gracePeriod, companies.Where(c => c.ParentCompanyID == company.CompanyID).ToList())).ToList();
            }
        }
    }
}
