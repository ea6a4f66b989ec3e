/*
 * Builds the list of companies a user is assigned to, as CompanyDto objects, using one LINQ to SQL
 * context that Execute opens and disposes. The context's load options are set first. The deletion
 * grace period is then read once and shared by every DTO, and a Company–UserCompany join picks out
 * the user's companies. Each of those companies then gets its own query for its direct children,
 * so N assigned companies cost N child queries on top of the main one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Helpers;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    internal class LoadCompanyListCommand : LoadCompanyCommandBase, ILoadCompanyListCommand
    {
        private readonly IDatabaseFactory databaseFactory;
        
        public LoadCompanyListCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            
            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// For the given user returns all of the companies to which they have assigned
        /// access, each together with its child companies and the scheduled vault
        /// deletion grace period.
        /// </summary>
        /// <param name="userId">User ID.</param>
        public ICollection<CompanyDto> Execute(Guid userId)
        {
            var returnValue = new List<CompanyDto>();
            using (var ctx = this.databaseFactory.GetUserManagementDataContext())
            {
                // LINQ to SQL rejects a change to LoadOptions once the context has returned query
                // results, so this must come before the grace period read and every query below.
                // It makes each loaded Company bring its VaultProfiles with it.
                var dataLoadOptions = new DataLoadOptions();
                dataLoadOptions.LoadWith<Company>(c => c.VaultProfiles);
                ctx.DataContext.LoadOptions = dataLoadOptions;
                
                double scheduledVaultDeletionGracePeriod = GetScheduledVaultDeletionGracePeriod(ctx);

                var companies = ctx.GetTable<Company>();
                var userCompanies = ctx.GetTable<UserCompany>();

                // A company is returned once per UserCompany row that matches the user, so
                // duplicate assignment rows give duplicate DTOs. When no row matches, the result
                // is an empty list.
                var query = companies.Join(
                    userCompanies,
                    company => company.CompanyID,
                    userCompany => userCompany.CompanyID,
                    (company, userCompany) => new { company, userCompany })
                    .Where(h => h.userCompany.UserID == userId)
                    .Select(h => h.company);


                var companyList = query.ToList();

                if (companyList != null)
                {
                    foreach (var company in companyList)
                    {
                        // Only direct children, whose ParentCompanyID equals this company's ID,
                        // are fetched, not grandchildren.
                        var scheduledVaultVaultDeletionsCompanyQuery = ctx.GetTable<Company>().Where(c => c.ParentCompanyID == company.CompanyID);
                        var scheduledVaultVaultDeletionsCompanyList = scheduledVaultVaultDeletionsCompanyQuery.ToList();

                        var companyDto = new CompanyDto(company, scheduledVaultDeletionGracePeriod, scheduledVaultVaultDeletionsCompanyList);
                        returnValue.Add(companyDto);
                    }
                }

                return returnValue;
            }
        }
    }
}
