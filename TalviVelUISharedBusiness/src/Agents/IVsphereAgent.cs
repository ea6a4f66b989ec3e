/*
 * Declares the vSphere operations an agent adds to IAgent. It loads hosts, datastores (optionally
 * for one host UUID) and a datastore's folders as read-only collections, and reports two
 * capability flags. It also starts or cancels a migration, keyed by process id.
 */
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Agents.Vsphere;

namespace TalviVel.UI.Shared.Business.Agents
{
    public interface IVsphereAgent : IAgent
    {
        ReadOnlyCollection<VsphereHost> LoadVsphereHostCollection();
        ReadOnlyCollection<VsphereDatastore> LoadVsphereDatastoreCollection(string hostUuId = null);
        ReadOnlyCollection<string> LoadDatastoreFoldersCollection(string datastoreId);
        bool SupportSingleVMMount();
        bool SupportIntegratedVCenterManagement();
        void StartVSphereRvmrMigration(int processId, string migrateDatastoreUuid);
        void CancelVSphereRvmrMigration(int processId);
    }
}
