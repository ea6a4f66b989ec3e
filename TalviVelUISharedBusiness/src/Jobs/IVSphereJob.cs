/*
 * Adds vSphere job features to IJob. It builds catalog browse trees for one or several safesets
 * under a given restore mode, checks single-VM mount support, and exposes a backup verification
 * switch.
 */
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;

namespace TalviVel.UI.Shared.Business.Jobs
{
    public interface IVSphereJob : IJob
    {
        IBrowseTree GetVSphereCatalogBrowseTree(uint safesetId, VSphereRestoreMode restoreMode);
        IBrowseTree GetVSphereCatalogBrowseTree(IEnumerable<uint> safesetIds, VSphereRestoreMode restoreMode);
        bool SupportSingleVMMount();
        bool EnableBackupVerification { get; set; }
    }
}
