using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Linq;

using TalviVel.WinCC.Workflows.Code;
using TalviVel.WinCC.Workflows.Controls;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.UI.Shared.Windows;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.WinCC.Workflows.Pages
{
    public partial class SelectDatabases : WizardPage<SelectDatabasesViewModel>
    {
        /// <summary>
        /// Safeset whose tree is currently loaded; 0 until the first activation, so the first visit
        /// always loads the tree unless the selected safeset id converts to 0.
        /// </summary>
        private uint currentSafesetId;
        private TalviVel.UI.Shared.Business.Browsing.IContainerNode sqlInstance;

        public SelectDatabases()
        {
            InitializeComponent();

            //If a node was selected in the treeview, then the user 
            //can continue on to the options page.
            MyTreeViewControl.NodeCheck += delegate(object sender, NodeEventArgs e)
            {
                updateNextButton();
            };
        }

        public override void OnActivated(Direction direction)
        {
            // Reads the safeset chosen on the earlier page; a change of safeset forces the tree to
            // be rebuilt, while an unchanged one keeps the loaded nodes and checks.
            uint latestSafesetId = System.Convert.ToUInt32(((SelectSafesetViewModel)Model.ParentModel.ViewModels[typeof(SelectSafesetViewModel).Name]).SelectedSafesetId);
            if (latestSafesetId != currentSafesetId)
            {
                MyTreeViewControl.RootNodes = Model.LoadRootNodes(Model.ParentModel.Job, latestSafesetId, Model.ParentModel.RestoreOptions);
                // Keep the instance that came with this load so it can be put back into the model
                // on later visits that skip the reload.
                sqlInstance = Model.SqlInstance;
                currentSafesetId = latestSafesetId;
            }
            else
            {
                // Same safeset as last time: the tree is not reloaded, so restore the instance
                // saved with it.
                Model.SqlInstance = sqlInstance;
            }

            //Restore the nodes that were checked/unchecked on the
            //databases page.  We need to keep these to set the
            //checkboxes on the databases and logs pages if the
            //user navigates back from one of these pages.
            if (Model.CheckedNodes != null)
            {
                MyTreeViewControl.SetCheckedNodes(Model.CheckedNodes);
            }

            updateNextButton();

        }

        public override void OnNavigating(Direction direction, CancelEventArgs e)
        {
            // The selection items are cleared and rebuilt from the tree on every navigation, in
            // either direction, so they never hold entries for nodes that are now unchecked.
            Model.ResetRestoreSelectionItems();
            Model.ConstructRestoreSelectionItems(MyTreeViewControl.CheckedNodes, SelectionItemType.Included);
            Model.CheckedNodes = MyTreeViewControl.CheckedNodes;

            if (direction == Direction.Forward)/*moving forward*/
            {
                // Only a forward move writes the selection into the restore options and adds the
                // item count to the summary; going back leaves the options as they were.
                ValidateSaveData.SaveRestoreSelectionItems(Model.ParentModel.RestoreOptions, Model);

				// The count is taken from the saved options after SaveRestoreSelectionItems, so
				// the summary shows what was written rather than the raw count of tree checks.
				Model.ParentModel.SummaryList.Add(SharedResource.RestoreSummary_NumberOfItemsIncluded, ItemType.TEXT_IMAGE, ((RestoreSelectionItemCollection)Model.ParentModel.RestoreOptions.SelectionItems).Count.ToString(), null, SharedResource.Selection_list, null);
            }
            else if (direction == Direction.Backward) /*moving back*/
            {
                MyTreeViewControl.SetCheckedNodes(Model.CheckedNodes);
            }
        }

        // Override the Hidden property to hide this page when the SQL restore mode is mount
        public override bool Hidden
        {
            get
            {    
                // Throws if the restore options are not SQLRestoreOptions, so this page can only
                // be used in an SQL restore wizard.
                return (Model.ParentModel.RestoreOptions as TalviVel.UI.Shared.Business.Jobs.Restore.SQL.SQLRestoreOptions).RestoreMode == TalviVel.UI.Shared.Business.Jobs.Restore.SQL.SQLRestoreMode.MOUNT;
            }
        }

        public override int HelpTopicID
        {
            get
            {
                return HelpIdConverter.ConvertHelpResourceToID(TalviVel.WinCC.UserControls.Resources.ContextSensitiveHelpTopics.SQLRestore_SelectDatabases);
            }
        }

        /// <summary>
        /// Select all checkboxes
        /// </summary>
        private void btnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // Check all the nodes
            MyTreeViewControl.CheckAll();
        }

        /// <summary>
        /// Deselect all checkboxes
        /// </summary>
        private void btnDeselectAll_Click(object sender, RoutedEventArgs e)
        {
            // Uncheck all the nodes
            MyTreeViewControl.UnCheckAll();
        }

        /// <summary>
        /// Enable "Next" button based on atleast one node in "Selected" tree.
        /// </summary>
        private void updateNextButton()
        {
            // Next is enabled only while at least one node is checked; zero checked nodes blocks
            // moving on.
            canProceed = (MyTreeViewControl.CheckedNodes.Count > 0);
            CanNavigationChanged(this, ActionCommand.Next);
        }
    }
}
