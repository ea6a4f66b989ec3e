/*
 * Read-only holder for the items chosen for restore, the restore mode and an instance name, so a
 * later wizard page can show them; nothing here raises change notifications.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs.Restore;

namespace TalviVel.WinCC.Workflows.Code
{
    public class SelectionListViewModel : ViewModelBase
    {
        private IEnumerable<RestoreSelectionItem> restoreSelectedItems;
        private EnumeratedType restoreMode;
        private String instanceName;

        /// <summary>
        /// Passes String.Empty as the instance name.
        /// </summary>
        public SelectionListViewModel(IEnumerable<RestoreSelectionItem> restoreSelectedItems, EnumeratedType restoreMode)
            : this(restoreSelectedItems, restoreMode, String.Empty) { }

        public SelectionListViewModel(IEnumerable<RestoreSelectionItem> restoreSelectedItems, EnumeratedType restoreMode, String instanceName)
        {
            this.restoreMode = restoreMode;

            // A null item list is rejected, but an empty one is accepted. The instance name is
            // stored as given, null included.
            if (restoreSelectedItems == null)
            {
                throw new ArgumentNullException("restoreSelectedItems");
            }

            this.restoreSelectedItems = restoreSelectedItems;
            this.instanceName = instanceName;
        }

        public IEnumerable<RestoreSelectionItem> RestoreSelectedItems
        {
            get { return restoreSelectedItems; }
        }

        public EnumeratedType RestoreMode
        {
            get { return restoreMode; }
        }

        public string InstanceName
        {
            get { return instanceName; }
        }
    }
}
