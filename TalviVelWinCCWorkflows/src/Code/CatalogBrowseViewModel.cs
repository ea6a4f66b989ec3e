using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// A view model whose restore items ValidateSaveData writes into the restore options.
    /// </summary>
    public interface ICatalogBrowseViewModel
    {
        ObservableCollection<RestoreSelectionItem> RestoreSelectedItems { get; }
    }

    /// <summary>
    /// Browses the catalog of a safeset and keeps the nodes the user includes as restore items.
    /// The root nodes are read once per safeset, until ResetRootNodes.
    /// </summary>
    public class CatalogBrowseViewModel : ViewModelBase, ICatalogBrowseViewModel
    {
        private IEnumerable<INode> rootNodes;
        private uint rootNodesSafesetId;
        private ObservableCollection<RestoreSelectionItem> restoreSelectedItems = new ObservableCollection<RestoreSelectionItem>();

        public CatalogBrowseViewModel()
        {
            this.MatchSelectionGridToRestoreMode = true;
        }

        public CatalogBrowseViewModel(WinCCWizardModel parentModel)
            : base(parentModel)
        {
        }

        public bool MatchSelectionGridToRestoreMode { get; set; }

        public ReadOnlyCollection<INode> CheckedNodes { get; set; }

        /// <summary>
        /// A vSphere job is browsed in the restore mode of its options. A failed browse is
        /// reported through ExceptionCaught and gives null.
        /// </summary>
        public virtual IEnumerable<INode> LoadRootNodes(IJob job, uint safesetId, AbstractRestoreOptions restoreOptions)
        {
            if (this.rootNodes == null || this.rootNodesSafesetId != safesetId)
            {
                this.rootNodesSafesetId = safesetId;
                this.rootNodes = null;
                try
                {
                    VSphereJob vsphereJob = job as VSphereJob;
                    IBrowseTree browseTree = vsphereJob != null ?
                        vsphereJob.GetVSphereCatalogBrowseTree(safesetId, ((VSphereRestoreOptions)restoreOptions).RestoreMode) :
                        job.GetCatalogBrowseTree(safesetId);
                    this.rootNodes = browseTree.RootNodes.ToList();
                }
                catch (Exception exception)
                {
                    LogManager.Logger.Error(exception, "Browse Catalog {0} Failed.", safesetId.ToString());
                    this.OnExceptionCaught(exception);
                }
            }
            return this.rootNodes;
        }

        public void ResetRootNodes()
        {
            this.rootNodes = null;
        }

        public ObservableCollection<RestoreSelectionItem> RestoreSelectedItems
        {
            get { return this.restoreSelectedItems; }
        }

        public void ResetRestoreSelectionItems()
        {
            this.restoreSelectedItems.Clear();
            this.OnPropertyChanged("RestoreSelectedItems");
        }

        /// <summary>
        /// Adds a restore item for each node not already included.
        /// </summary>
        public void ConstructRestoreSelectionItems(IEnumerable<INode> nodes, SelectionItemType selectionItemType)
        {
            RestoreSelectionItemFactory restoreSelectionItemFactory = new RestoreSelectionItemFactory(selectionItemType);
            foreach (INode node in nodes)
            {
                RestoreSelectionItem item = restoreSelectionItemFactory.Create((ICatalogNode)node);
                if (!this.restoreSelectedItems.Contains(item))
                {
                    this.restoreSelectedItems.Add(item);
                }
            }
            this.OnPropertyChanged("RestoreSelectedItems");
        }

        public void Remove(IList items)
        {
            foreach (RestoreSelectionItem item in items.Cast<RestoreSelectionItem>().ToList())
            {
                this.restoreSelectedItems.Remove(item);
            }
            this.OnPropertyChanged("RestoreSelectedItems");
        }
    }

    /// <summary>
    /// The databases of the SQL Server instance in the safeset's catalog.
    /// </summary>
    public class SelectDatabasesViewModel : CatalogBrowseViewModel
    {
        public SelectDatabasesViewModel(WinCCWizardModel parentModel)
            : base(parentModel)
        {
        }

        public IContainerNode SqlInstance { get; set; }

        /// <summary>
        /// The instance is the catalog's root.
        /// </summary>
        public override IEnumerable<INode> LoadRootNodes(IJob job, uint safesetId, AbstractRestoreOptions restoreOptions)
        {
            IEnumerable<INode> nodes = base.LoadRootNodes(job, safesetId, restoreOptions);
            this.SqlInstance = nodes == null ? null : nodes.OfType<IContainerNode>().FirstOrDefault();
            return nodes;
        }
    }

    /// <summary>
    /// The volumes of a volume image safeset.
    /// </summary>
    public class SelectVolumesForMountViewModel : CatalogBrowseViewModel
    {
        public SelectVolumesForMountViewModel(WinCCWizardModel parentModel)
            : base(parentModel)
        {
        }
    }
}
