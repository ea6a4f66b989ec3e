/*
 * Passes safeset replication status to the web database. The constructor refuses a null
 * IWebCcDatabase with ArgumentNullException, and StoreSafesetReplicationStatus forwards its
 * argument unchanged, with no checks of its own.
 */
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects.Appliance;
using System;

namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
   public class ApplianceRepositoryAccess : IApplianceRepositoryAccess
   {
      private readonly IWebCcDatabase webCcDatabase;

      public ApplianceRepositoryAccess(IWebCcDatabase webCcDatabase)
      {
         if (webCcDatabase == null)
         {
            throw new ArgumentNullException("webCcDatabase");
         }

         this.webCcDatabase = webCcDatabase;
      }

      public void StoreSafesetReplicationStatus(SafesetReplicationStatus status)
      {
         this.webCcDatabase.StoreSafesetReplicationStatus(status);
      }
   }
}
