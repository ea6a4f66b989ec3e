using System;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Deletes the agent's registration with the vault computer of the given settings.
    /// </summary>
    public class DeleteVaultRegistrationCommand : IDeleteVaultRegistrationCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public DeleteVaultRegistrationCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void Execute(VaultSettings vaultSettings, Guid agentId)
        {
            var vaultComputerId = new Guid(vaultSettings.vaultComputerId);
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var registrations = from vr in dataContext.GetTable<VaultRegistration>()
                                    join agent in dataContext.GetTable<Linq.Agent>() on vr.AgentSurrogateID equals agent.AgentSurrogateID
                                    where agent.agentID == agentId && vr.VaultComputerId == vaultComputerId
                                    select vr;
                dataContext.GetTableForModification<VaultRegistration>().DeleteAllOnSubmit(registrations);
                dataContext.DataContext.SubmitChanges();
            }
        }
    }
}
