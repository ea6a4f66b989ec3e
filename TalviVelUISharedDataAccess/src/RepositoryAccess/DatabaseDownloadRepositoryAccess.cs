/*
 * Holds a database factory for download data. The parameterless constructor builds a SQL Server
 * factory from the WebCc.Sql.Connection connection string, and the other constructor rejects a
 * null factory.
 */
using TalviVel.UI.Shared.DataAccess.Database;
using System;
using System.Configuration;

namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
   public class DatabaseDownloadRepositoryAccess : IDatabaseDownloadRepositoryAccess
   {
      private readonly IDatabaseFactory databaseFactory;

      public DatabaseDownloadRepositoryAccess()
         : this(new SqlServerDatabaseFactory(ConfigurationManager.ConnectionStrings["WebCc.Sql.Connection"].ConnectionString))
      {
      }

      public DatabaseDownloadRepositoryAccess(IDatabaseFactory databaseFactory)
      {
         if (databaseFactory == null)
         {
            throw new ArgumentNullException("databaseFactory");
         }

         this.databaseFactory = databaseFactory;
      }
   }
}
