/*
 * Lets the user browse a safeset's catalog in a tree, check nodes and move them into an include
 * list that decides whether the wizard's Next button is enabled. Activating binds the page to the
 * session's CatalogBrowseViewModel, subscribes to its PropertyChanged and ExceptionCaught events
 * and to the tree's NodeCheck, then loads the root nodes for the selected safeset and adapts the
 * grid, header and tree selection mode to the vSphere restore mode. Navigating removes those three
 * handlers and, only when moving forward, saves the selections into the session's RestoreOptions.
 * The canProceed flag follows the count of RestoreSelectedItems, and a view model exception sets
 * it back to false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TalviVel.UI.Shared.Windows;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.WinCC.Workflows.Controls;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Business.Common;


namespace TalviVel.WinCC.Workflows.VRARestoreWizardPages
{
    public partial class CatalogBrowse : VRAWizardPage
    {
        /// <summary>
        /// Backing value for CanProceed; false until RestoreSelectedItems holds at least one item,
        /// and reset to false when the view model reports an exception.
        /// </summary>
        private bool canProceed;
        /// <summary>
        /// Taken from the session in Activating; the handlers and updateNextButton dereference it,
        /// so they rely on Activating having run first.
        /// </summary>
        CatalogBrowseViewModel catalogBrowseViewModel;

        /// <summary>
        /// Initializes a new instance of the CatalogBrowse class.
        /// </summary>
        public CatalogBrowse(IWizardSession wizardSession)
            : base(wizardSession)
        {
            InitializeComponent();
            this.canProceed = false;
            // Passing true for handledEventsToo lets drag events that the column header thumbs
            // already marked handled still reach Thumb_DragDelta.
            IncludeList.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(this.Thumb_DragDelta), true);
        }

        /// <summary>
        /// Each += here is undone in Navigating; without that, activating the page again would
        /// attach a second copy of every handler.
        /// </summary>
        public override void Activating(Direction direction)
        {
            // Clear the tree every time
            this.MyTreeViewControl.RootNodes = null;

            this.catalogBrowseViewModel = this.restoreWizardSession.CatalogBrowseViewModel;
            this.DataContext = this.restoreWizardSession.CatalogBrowseViewModel;

            catalogBrowseViewModel.PropertyChanged += catalogBrowseViewModel_PropertyChanged;
            catalogBrowseViewModel.ExceptionCaught += CatalogBrowseViewModel_ExceptionCaught;

            // Update the include button and the check all box when nodes are checked
            this.MyTreeViewControl.NodeCheck += MyTreeViewControl_NodeCheck;

            // Include stays disabled until a NodeCheck event reports checked nodes, while Next is
            // set from the RestoreSelectedItems count as it stands at activation.
            this.IncludeButton.IsEnabled = false;
            updateNextButton();

            // Browse the catalog and build the root/child nodes
            uint safesetId = Convert.ToUInt32(restoreWizardSession.VRASelectSafesetViewModel.SelectedSafesetId);
            // The direct cast throws InvalidCastException unless RestoreOptions is a
            // VSphereRestoreOptions.
            VSphereRestoreMode restoreMode = ((VSphereRestoreOptions)restoreWizardSession.RestoreOptions).RestoreMode;
            this.MyTreeViewControl.RootNodes = catalogBrowseViewModel.LoadRootNodes(restoreWizardSession.Job, safesetId, restoreWizardSession.RestoreOptions);

            // Columns are rebuilt only when the view model asks for it; clearing the flag keeps
            // the existing columns on later activations.
            if (catalogBrowseViewModel.MatchSelectionGridToRestoreMode)
            {
                ViewHelper.CreateGridView(IncludeList, ViewFactory.GetCatalogBrowseViewColumns(restoreMode));
                catalogBrowseViewModel.MatchSelectionGridToRestoreMode = false;
            }

            //Update View For Virtual Machines and VMDK Restore Mode
            if (restoreMode == VSphereRestoreMode.VirtualMachines)
            {
                labelCatalogBrowse.Content = Messages.CatalogBrowseItemHeader_VM;
                MyTreeViewControl.SelectionMode = TreeViewSelectionModes.SelectItemsOnly;
            }

            if (restoreMode == VSphereRestoreMode.VirtualDiskFiles)
            {
                labelCatalogBrowse.Content = Messages.CatalogBrowseItemHeader_VMDK;
                MyTreeViewControl.SelectionMode = TreeViewSelectionModes.SelectFoldersOnly;
            }

            base.Activating(direction);
        }

        private void MyTreeViewControl_NodeCheck(object sender, NodeEventArgs e)
        {
            // e.Enabled decides whether there is anything to include, and the CheckAll box mirrors
            // whether every tree item is checked.
            this.IncludeButton.IsEnabled = e.Enabled;
            this.CheckAll.IsChecked = this.MyTreeViewControl.AllItemsChecked;
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Keeps a column at 40 pixels or wider while its header is dragged; dragging one down
            // to 25 sets its width back to 40. Drags whose template parent isn't a
            // GridViewColumnHeader are left alone.
            int minWidth = 40;
            var thumb = e.OriginalSource as Thumb;
            GridViewColumnHeader columnHeader = thumb.TemplatedParent as GridViewColumnHeader;
            if (columnHeader != null && columnHeader.Column.ActualWidth < minWidth)
            {
                // Set to minimum width
                columnHeader.Column.Width = minWidth;
            }

        }

        private void CatalogBrowseViewModel_ExceptionCaught(object sender, ViewModelEventArgs e)
        {
            // Blocks proceeding and shows one error box; without a matching business exception the
            // message stays LoadDataFailed.
            this.canProceed = false;
            String ErrorMessage = SharedResource.LoadDataFailed;

            // Exact type match: a subclass of CatalogBrowsingBusinessException gets the generic
            // message. For example, Reason CatalogNotFound gives CatalogFileMissing, while any
            // reason other than the two listed keeps LoadDataFailed.
            if (e.ViewModelException != null && e.ViewModelException.GetType() == typeof(CatalogBrowsingBusinessException))
            {
                switch ((e.ViewModelException as CatalogBrowsingBusinessException).Reason)
                {
                    case CatalogBrowsingBusinessException.ReasonType.CatalogBrowsingException:
                    {
                        ErrorMessage = Messages.BrowseCatalogFailed;
                        break;
                    }

                    case CatalogBrowsingBusinessException.ReasonType.CatalogNotFound:
                    {
                        ErrorMessage = Messages.CatalogFileMissing;
                        break;
                    }
                    default: break;
                }
            }
            MessageBox.Show(ErrorMessage, Messages.MessageBoxErrorTitle, (MessageBoxButton.OK), (MessageBoxImage.Error));
        }

        public override string DisplayName
        {
            get
            {
                return Messages.DisplayNameCatalogBrowse;
            }
        }

        public override string DisplayDescription
        {
            get
            {
                return Messages.DisplayNameCatalogBrowse;
            }
        }

        // Hide this page for file folders restore
        public override bool Hidden
        {
            get
            {
                // Only the FileFolders mode hides the page; the cast throws for options that
                // aren't VSphereRestoreOptions.
                if (((VSphereRestoreOptions)this.restoreWizardSession.RestoreOptions).RestoreMode == VSphereRestoreMode.FileFolders)
                {
                    return true;
                }
                return false;
            }
        }

        public override int HelpTopicID
        {
            get
            {
                return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.CatalogBrowse);
            }
        }

        /// <summary>
        /// Both branches raise CanNavigationChanged for Next so the wizard reads CanProceed again.
        /// </summary>
        private void updateNextButton()
        {
            if (this.catalogBrowseViewModel.RestoreSelectedItems.Count == 0)
            {
                this.canProceed = false;
                CanNavigationChanged(this, ActionCommand.Next);
            }
            else if (this.catalogBrowseViewModel.RestoreSelectedItems.Count > 0)
            {
                this.canProceed = true;
                CanNavigationChanged(this, ActionCommand.Next);
            }
        }

        private void catalogBrowseViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only changes to RestoreSelectedItems re-evaluate Next; other property changes are
            // ignored.
            if (e.PropertyName == nameof(catalogBrowseViewModel.RestoreSelectedItems))
            {
                updateNextButton();
            }
        }

        private void Include_Click(object sender, RoutedEventArgs e)
        {
            // Checked nodes are added as Included items; the tree and CheckAll box are then
            // cleared so the next batch starts empty. Next changes only through the
            // PropertyChanged handler.
            this.catalogBrowseViewModel.ConstructRestoreSelectionItems(this.MyTreeViewControl.CheckedNodes, SelectionItemType.Included);
            this.MyTreeViewControl.UnCheckAll();
            this.CheckAll.IsChecked = false;
        }


        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            // Remove stays disabled after removal until the list raises SelectionChanged again.
            this.catalogBrowseViewModel.Remove(this.IncludeList.SelectedItems);
            this.RemoveButton.IsEnabled = false;
        }


        #region Page Overrides

        public override bool CanProceed
        {
            get
            {
                return this.canProceed;
            }
        }

        /// <summary>
        /// Handlers are detached in both directions, but selections are written to RestoreOptions
        /// only when moving forward.
        /// </summary>
        public override void Navigating(Direction direction, System.ComponentModel.CancelEventArgs e)
        {
            catalogBrowseViewModel.PropertyChanged -= catalogBrowseViewModel_PropertyChanged;
            catalogBrowseViewModel.ExceptionCaught -= CatalogBrowseViewModel_ExceptionCaught;

            this.MyTreeViewControl.NodeCheck -= MyTreeViewControl_NodeCheck;

            //Save the selections
            if (direction == Direction.Forward)
            {
                ValidateSaveData.SaveRestoreSelectionItems(this.restoreWizardSession.RestoreOptions, this.catalogBrowseViewModel);
            }
        }

        #endregion //Page Overrides

        private void IncludeList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.RemoveButton.IsEnabled = true;
        }

        private void IncludeList_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A mouse press that reaches this handler clears the list's selection, and Remove is
            // disabled to match.
            this.IncludeList.UnselectAll();
            this.RemoveButton.IsEnabled = false;
        }

        private void CheckAll_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable; both false and null uncheck the whole tree.
            if (CheckAll.IsChecked == true)
            {
                this.MyTreeViewControl.CheckAll();
            }
            else
            {
                this.MyTreeViewControl.UnCheckAll();
            }
        }
    }

}
