/*
 * Records a company agent upgrade by handing the DTO to a command obtained from the database
 * factory. Only the factory is checked for null, at construction, and the DTO reaches the command
 * unchanged.
 */
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using System;

namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
   public class DatabaseCompanyAgentUpgradeRepositoryAccess : IDatabaseCompanyAgentUpgradeRepositoryAccess
   {
      private readonly IDatabaseFactory databaseFactory;

      public DatabaseCompanyAgentUpgradeRepositoryAccess(IDatabaseFactory databaseFactory)
      {
         if (databaseFactory == null)
         {
            throw new ArgumentNullException("databaseFactory");
         }
         this.databaseFactory = databaseFactory;
      }

      public void CreateCompanyAgentUpgrade(CompanyAgentUpgradeDto companyAgentUpgradeDto)
      {
         // The command is fetched from the factory on each call rather than held in a field.
         this.databaseFactory.GetCreateCompanyAgentUpgradeCommand().Execute(companyAgentUpgradeDto);
      }
   }
}
