/*
 * Browses a vSphere catalog to restore one VMDK. Root nodes are loaded once and reused until
 * ResetProperties forces a fresh load. Picking a VM node loads its VMDKs into a list of names for
 * the view and a parallel list of nodes, filled together. The chosen name is then mapped back to
 * its node to build the single restore selection item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.Vsphere.Catalog;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.WinCC.Workflows.Code
{
    public class VMDKShareCatalogBrowseViewModel : ViewModelBase, ICatalogBrowseViewModel
    {
        private IEnumerable<INode> rootNodes;
        /// <summary>
        /// Set only after a successful root load; while true, LoadRootNodes returns the cached
        /// nodes.
        /// </summary>
        private bool rootNodesLoaded;
        private INode selectedVMNode;
        private ObservableCollection<String> availableVMDKNames;
        private List<INode> availableVMDKNodes;
        private String selectedVMDKName;
        private ObservableCollection<RestoreSelectionItem> restoreSelectedItems;

        public VMDKShareCatalogBrowseViewModel()
        {
            this.restoreSelectedItems = new ObservableCollection<RestoreSelectionItem>();
            this.availableVMDKNodes = new List<INode>();
        }

        /// <summary>
        /// The name list and selected name are cleared through their properties, so the view is
        /// notified.
        /// </summary>
        public void ResetProperties()
        {
            this.rootNodesLoaded = false;
            this.selectedVMNode = null;
            this.AvailableVMDKNames = null;
            this.SelectedVMDKName = null;
        }

        public IEnumerable<INode> LoadRootNodes(IJob job, uint safesetId, AbstractRestoreOptions restoreOptions)
        {
            // The job must be a VSphereJob and the options VSphereRestoreOptions, or the casts
            // throw. The tree is fetched on every call, even when cached roots are returned.
            IBrowseTree browseTree =
                ((VSphereJob)job).GetVSphereCatalogBrowseTree(safesetId, ((VSphereRestoreOptions)restoreOptions).RestoreMode);

            if (!this.rootNodesLoaded)
            {
                try
                {
                    this.rootNodes = browseTree.RootNodes;
                    this.rootNodesLoaded = true;
                }
                catch (Exception exception)
                {
                    // On failure the flag stays false, so the next call tries again; this call
                    // returns null.
                    this.rootNodes = null;
                    this.rootNodesLoaded = false;
                    LogManager.Logger.Error(exception, "Browse Catalog {0} Failed.", safesetId.ToString());
                    this.OnExceptionCaught(exception);
                }
            }
            return this.rootNodes;

        }

        public void LoadVMDKForSelectedVM(INode node, JobReference jobReference)
        {
            // Passing the node that is already selected does nothing, which keeps the current VMDK
            // list and chosen name.
            if (node != this.selectedVMNode)
            {
                this.selectedVMNode = node;
                this.SelectedVMDKName = null;
                List<String> myVMDKNames = new List<string>();
                this.availableVMDKNodes.Clear();
                ICatalogVMNode catalogVMNode = node as ICatalogVMNode;
                // A node that is not a catalog VM node gets an empty VMDK list rather than null.
                if (catalogVMNode != null)
                {
                    try
                    {
                        catalogVMNode.LoadVMDKs(jobReference);
                        foreach (INode vmdkNode in catalogVMNode.LoadVMDKs(jobReference))
                        {
                            myVMDKNames.Add(vmdkNode.DisplayName);
                            this.availableVMDKNodes.Add(vmdkNode);
                        }
                        AvailableVMDKNames = new ObservableCollection<string>(myVMDKNames);
                    }
                    catch (Exception exception)
                    {
                        // A failure leaves an empty name list, so the view offers no VMDKs to
                        // pick.
                        AvailableVMDKNames = new ObservableCollection<string>();
                        LogManager.Logger.Error(exception, "Browse VM {0} Failed.", ((INode)catalogVMNode).DisplayName);
                        this.OnExceptionCaught(exception);
                    }
                }
                else
                {
                    AvailableVMDKNames = new ObservableCollection<string>();
                }
            }
        }

        public INode SelectedVMNode
        {
            get { return this.selectedVMNode; }
        }

        public ObservableCollection<String> AvailableVMDKNames
        {
            get
            {
                return this.availableVMDKNames;
            }
            set
            {
                this.availableVMDKNames = value;
                this.OnPropertyChanged("AvailableVMDKNames");
            }
        }

        public String SelectedVMDKName
        {
            get { return this.selectedVMDKName; }
            set
            {
                this.selectedVMDKName = value;
                this.OnPropertyChanged("SelectedVMDKName");
            }
        }

        public void ConstructRestoreSelectionItems()
        {
            RestoreSelectionItemFactory restoreSelectionItemFactory = new RestoreSelectionItemFactory(SelectionItemType.Included);

            // Matches by display name, so with duplicate names the first node wins. The match is
            // cast to ICatalogNode for the factory.
            INode selectedVMDKNode = this.availableVMDKNodes.FirstOrDefault(item => item.DisplayName == this.SelectedVMDKName);

            // The collection is cleared and refilled in place, so bindings to RestoreSelectedItems
            // keep the same instance, which then holds exactly one item.
            this.restoreSelectedItems.Clear();
            this.restoreSelectedItems.Add(restoreSelectionItemFactory.Create((ICatalogNode)selectedVMDKNode));
        }

        public ObservableCollection<RestoreSelectionItem> RestoreSelectedItems
        {
            get { return this.restoreSelectedItems; }
        }
    }
}
