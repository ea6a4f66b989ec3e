using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Deletes a vault profile with its user assignments. An unknown profile is ignored.
    /// </summary>
    public class DeleteVaultProfileCommand : IDeleteVaultProfileCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public DeleteVaultProfileCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void Execute(Guid vaultProfileId)
        {
            using (var dataContextAccess = this.databaseFactory.GetUserManagementDataContext())
            {
                dataContextAccess.GetTableForModification<User_VaultProfile>().DeleteAllOnSubmit(dataContextAccess.GetTable<User_VaultProfile>().Where(uv => uv.VaultProfileId == vaultProfileId));
                dataContextAccess.GetTableForModification<VaultProfile>().DeleteAllOnSubmit(dataContextAccess.GetTable<VaultProfile>().Where(vp => vp.VaultProfileID == vaultProfileId));
                dataContextAccess.DataContext.SubmitChanges();
            }
        }
    }
}
