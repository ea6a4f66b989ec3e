using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    /// <summary>
    /// Restore of SharePoint content; the items are collected under the SharePoint data source.
    /// </summary>
    [Serializable]
    public class SharepointRestoreOptions : AbstractRestoreOptions
    {
        internal SharepointRestoreOptions()
        {
            restoreSelectionItems = new RestoreSelectionItemCollection(DataSourceType.SharePoint);
        }
    }
}
