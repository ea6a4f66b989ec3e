/*
 * Loads one company by id through the LINQ to SQL user-management data context and returns it as a
 * CompanyDto, or null when no row matches. The company's vault profiles are fetched eagerly with
 * it. The DTO is built from three reads on the same context: the scheduled vault deletion grace
 * period, the company row, and every company whose ParentCompanyID equals the requested id.
 */
using System;
using System.Linq;
using System.Transactions;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Helpers;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
  using System.Data;
  using System.Data.Linq;
  using System.Data.SqlClient;

  public class LoadCompanyCommand: LoadCompanyCommandBase, ILoadCompanyCommand
  {
    readonly IDatabaseFactory databaseFactory;

    public LoadCompanyCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public CompanyDto Execute(Guid companyId)
    {
      CompanyDto companyDto = null;
      using (var dataContextAccess = databaseFactory.GetUserManagementDataContext())
      {
        //load vault profiles with company
        var dataLoadOptions = new DataLoadOptions();
        dataLoadOptions.LoadWith<TalviVel.UI.Shared.DataAccess.Linq.Company>(c => c.VaultProfiles);
        // LINQ to SQL only accepts LoadOptions before the context runs its first query, so this
        // has to come before the grace period lookup and the company query.
        dataContextAccess.DataContext.LoadOptions = dataLoadOptions;

        var retentionGracePeriod = GetScheduledVaultDeletionGracePeriod(dataContextAccess);

        // SingleOrDefault returns null for no match and throws if more than one company shares the
        // id.
        var companyModel = dataContextAccess.GetTable<TalviVel.UI.Shared.DataAccess.Linq.Company>()
                                .Where(company => company.CompanyID == companyId).SingleOrDefault();

        // The child companies are queried even when the company itself is missing; in that case
        // the list is dropped and null is returned.
        var childCompanies = dataContextAccess.GetTable<TalviVel.UI.Shared.DataAccess.Linq.Company>().Where(company => company.ParentCompanyID == companyId).ToList();

        if (companyModel != null)
        {
          companyDto = new CompanyDto(companyModel, retentionGracePeriod, childCompanies);
        }
        return companyDto;
      }
    }

  }


}
