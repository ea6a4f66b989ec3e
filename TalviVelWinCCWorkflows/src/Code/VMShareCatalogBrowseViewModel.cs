/*
 * Browses a vSphere catalog to restore a whole VM. Each root load rebuilds a grid of VM rows from
 * the root nodes and clears any selection. Selecting a grid row looks up the root node with the
 * same Id and turns it into the one restore selection item; clearing the selection empties the
 * restore items. LoadRootNodes, ResetProperties and the SelectedVM setter keep the grid rows, root
 * nodes and restore items in step. VMGridRow copies display fields from a catalog VM node into a
 * flat row for the grid.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Browsing;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Business.Browsing.Vsphere.Catalog;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.WinCC.Workflows.Code
{
    public class VMShareCatalogBrowseViewModel : ViewModelBase, ICatalogBrowseViewModel
    {
        private IEnumerable<INode> rootNodes;
        private VMGridRow selectedVM;
        private ObservableCollection<VMGridRow> availableVMs = new ObservableCollection<VMGridRow>();
        private ObservableCollection<RestoreSelectionItem> restoreSelectedItems = new ObservableCollection<RestoreSelectionItem>();
        /// <summary>
        /// Stored for the view; nothing in this class reads it. Defaults to true.
        /// </summary>
        private bool matchSelectionGridToRestoreMode = true;

        public VMShareCatalogBrowseViewModel()
        {

        }

        public VMShareCatalogBrowseViewModel(WinCCWizardModel wizardModel)
            : base(wizardModel)
        {
        }

        /// <summary>
        /// The rows are cleared in place rather than replaced, so a bound grid sees them removed.
        /// Root nodes and restore items are left as they are.
        /// </summary>
        public void ResetProperties()
        {
            this.selectedVM = null;
            this.availableVMs.Clear();
        }

        public bool MatchSelectionGridToRestoreMode
        {
            get
            {
                return this.matchSelectionGridToRestoreMode;
            }
            set
            {
                this.matchSelectionGridToRestoreMode = value;
            }
        }

        public IEnumerable<INode> LoadRootNodes(IJob job, uint safesetId, AbstractRestoreOptions restoreOptions)
        {
            // The casts need a VSphereJob and VSphereRestoreOptions. Roots are reloaded on every
            // call, with no caching.
            IBrowseTree volumeBrowseTree =
                ((VSphereJob)job).GetVSphereCatalogBrowseTree(safesetId, ((VSphereRestoreOptions)restoreOptions).RestoreMode);

            try
            {
                rootNodes = volumeBrowseTree.RootNodes;
                // Must be read before ConstructAvailabeVMs, which sets the selection to null.
                bool hadSelection = this.selectedVM != null;
                this.ConstructAvailabeVMs(new System.Collections.ObjectModel.ReadOnlyCollection<INode>(volumeBrowseTree.RootNodes.ToList()));
                if (hadSelection)
                {
                    // ConstructAvailabeVMs has already set selectedVM to null, so the view and the
                    // restore items are brought in line with the cleared selection.
                    this.restoreSelectedItems.Clear();
                    OnPropertyChanged("SelectedVM");
                }
            }
            catch (Exception exception)
            {
                // A failed load returns null. SelectedVM then ignores any non-null row, because
                // its root-node lookup finds nothing.
                rootNodes = null;
                LogManager.Logger.Error(exception, "Browse Catalog {0} Failed.", safesetId.ToString());
                this.OnExceptionCaught(exception);
            }
            return rootNodes;
        }

        private void ConstructAvailabeVMs(ReadOnlyCollection<INode> vmNodes)
        {
            // Clearing in place and raising AvailableVMs lets the bound grid refresh. The
            // selection is reset without a notification; LoadRootNodes sends one when a selection
            // existed.
            this.availableVMs.Clear();
            this.selectedVM = null;

            foreach (INode node in vmNodes)
            {
                this.availableVMs.Add(new VMGridRow(node));
            }

            OnPropertyChanged("AvailableVMs");
        }

        public ObservableCollection<VMGridRow> AvailableVMs
        {
            get
            {
                return this.availableVMs;
            }
        }

        public VMGridRow SelectedVM
        {
            get
            {
                return this.selectedVM;
            }

            set
            {
                // While the grid is empty, or when the value is null, the selection is cleared.
                if (this.availableVMs.Count() > 0 && value != null)
                {
                    // Rows are matched to root nodes by Id. The node found must be an
                    // ICatalogVMNode, or the cast throws.
                    ICatalogVMNode selectedVMNode = this.rootNodes == null ? null : (ICatalogVMNode)this.rootNodes.FirstOrDefault(rootNode => rootNode.Id == value.Id);

                    // A row with no matching root node is ignored, leaving the previous selection
                    // and restore items unchanged.
                    if (selectedVMNode != null)
                    {
                        this.selectedVM = value;
                        this.restoreSelectedItems.Clear();
                        // Each valid selection replaces the restore items with a single included
                        // VM item.
                        this.restoreSelectedItems.Add(new RestoreVMSelectionItem(selectedVMNode, SelectionItemType.Included));
                        OnPropertyChanged("SelectedVM");
                    }
                }
                else
                {
                    this.selectedVM = null;
                    this.restoreSelectedItems.Clear();
                    OnPropertyChanged("SelectedVM");
                }
            }
        }

        public ObservableCollection<RestoreSelectionItem> RestoreSelectedItems
        {
            get { return this.restoreSelectedItems; }
        }
    }

    /// <summary>
    /// Snapshot of a catalog VM node's id, name, icon path, OS type and recovery agent text, taken
    /// when the row is built. The node must be an ICatalogVMNode.
    /// </summary>
    public class VMGridRow
    {
        private string id;
        private string vmName;
        private string iconImage;
        private string vmOSType;
        private string recoveryAgentType;

        public VMGridRow(INode node)
        {
            this.id = node.Id;
            // Builds a relative path from the name of the icon type: "..\images\" + name + ".gif".
            this.iconImage = "..\\images\\" + node.IconType.ToString() + ".gif";
            this.vmName = node.DisplayName;
            this.vmOSType = ((ICatalogVMNode)node).VMOSTypeString;

            switch (((ICatalogVMNode)node).RecoveryApplianceType)
            {
                case RecoveryApplianceType.Unknown:
                    this.recoveryAgentType = TalviVel.UI.Shared.Resources.SharedResource.vSphereUnknownRecoveryAgentDescription;
                    break;
                case RecoveryApplianceType.VRA:
                    this.recoveryAgentType = TalviVel.UI.Shared.Resources.SharedResource.vSphereVRARecoveryAgentDescription;
                    break;
                case RecoveryApplianceType.WRA:
                    this.recoveryAgentType = TalviVel.UI.Shared.Resources.SharedResource.vSphereWRARecoveryAgentDescription;
                    break;
                // Appliance types other than the three listed leave the description null.
                default:
                    break;
            }
        }

        public string Id
        {
            get
            {
                return this.id;
            }
        }

        public string VMName
        {
            get
            {
                return this.vmName;
            }
        }

        public string IconImage
        {
            get
            {
                return this.iconImage;
            }
        }

        public string VMOSType
        {
            get
            {
                return this.vmOSType;
            }
        }

        public string RecoveryAgentType
        {
            get
            {
                return this.recoveryAgentType;
            }
        }
    }
}
