using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    /// <summary>
    /// Restore of VMware virtual machines; the items are collected under the VMware data source.
    /// </summary>
    [Serializable]
    public class VMwareRestoreOptions : AbstractRestoreOptions
    {
        internal VMwareRestoreOptions()
        {
            restoreSelectionItems = new RestoreSelectionItemCollection(DataSourceType.VMware);
        }
    }
}
