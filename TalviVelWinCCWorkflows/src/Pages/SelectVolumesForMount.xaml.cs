/*
 * Wizard page where the user checks volumes of a safeset in a tree for mounting and may give an
 * alternate location. The tree is rebuilt only when the safeset chosen on the select-safeset page
 * differs from the one last loaded, and checks saved in the model are reapplied. Every check
 * change and every activation recompute whether Next is allowed, which needs at least one checked
 * node, and whether the alternate-location box is usable, which needs exactly one. Any navigation
 * copies the checked nodes into the model's restore selection. Going forward also writes the
 * location into the VIMG restore options and adds the item count to the summary.
 */
using System;
using System.ComponentModel;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Windows;
using TalviVel.UI.Shared.Business.Jobs.Restore.VIMG;
using TalviVel.UI.Shared.Resources;
namespace TalviVel.WinCC.Workflows.Pages
{
    /// <summary>
    /// Interaction logic for SelectVolumesForMount.xaml
    /// </summary>
    public partial class SelectVolumesForMount : WizardPage<SelectVolumesForMountViewModel>
    {
        /// <summary>
        /// Safeset whose volumes the tree currently holds; it is 0 until the first load, and the
        /// tree reloads only when the selected id differs from it.
        /// </summary>
        uint currentSafesetId;
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public SelectVolumesForMount()
        {
            InitializeComponent();

            // Attached once, with the page, so one check runs updateNextButton once.
            MyTreeViewControl.NodeCheck += delegate (object sender, NodeEventArgs e)
            {
                updateNextButton();
            };
        }

        /// <summary>
        /// Called by the framework when this page is activated.
        /// </summary>
        public override void OnActivated(Direction direction)
        {
            // The selected id comes from the select-safeset page's model and is converted to uint
            // for comparison with currentSafesetId.
            uint safesetId = Convert.ToUInt32(((SelectSafesetViewModel)Model.ParentModel.ViewModels[typeof(SelectSafesetViewModel).Name]).SelectedSafesetId);

            if (safesetId != currentSafesetId)
            {
                // Loading replaces the root nodes, e.g. going back and picking another safeset
                // gives a fresh tree.
                MyTreeViewControl.RootNodes = Model.LoadRootNodes( Model.ParentModel.Job, safesetId , Model.ParentModel.RestoreOptions);
                currentSafesetId = safesetId;
            }

            // Skipped while the model holds no saved checks.
            if (Model.CheckedNodes != null)
            {
                MyTreeViewControl.SetCheckedNodes(Model.CheckedNodes);
            }

            // Brings Next and the alternate-location box in line with the checks just applied.
            updateNextButton();
        }

        /// <summary>
        /// Called by the framework when the wizard page is navigating.
        /// </summary>
        /// <param name="direction">The direction the wizard page is navigating.</param>
        /// <param name="e">A System.ComponentModel.CancelEventArgs e.</param>
        public override void OnNavigating(Direction direction, System.ComponentModel.CancelEventArgs e)
        {
            // The selection is rebuilt from scratch on every navigation, in either direction, so
            // removed checks do not linger in the model.
            Model.ResetRestoreSelectionItems();
            Model.ConstructRestoreSelectionItems(MyTreeViewControl.CheckedNodes, SelectionItemType.Included);
            Model.CheckedNodes = MyTreeViewControl.CheckedNodes;

            if (direction == Direction.Forward)
            {
                VIMGRestoreOptions vimgRestoreOptions = Model.ParentModel.RestoreOptions as VIMGRestoreOptions;
                if (vimgRestoreOptions != null)
                {
                    // The alternate location counts as chosen only while textAlternateLocation is
                    // enabled; otherwise both alternate fields are set to null.
                    vimgRestoreOptions.RestoreToOriginalLocation = !textAlternateLocation.IsEnabled;
                    vimgRestoreOptions.AlternateLocationOptions = vimgRestoreOptions.RestoreToOriginalLocation ? null : new AlternateLocationOptions(new Folder(textAlternateLocation.Text), false);
                    vimgRestoreOptions.AlternatePath = vimgRestoreOptions.RestoreToOriginalLocation ? null : textAlternateLocation.Text;
                }
                
                // Runs after the VIMG options are set, so the saved restore options include the
                // location choice.
                ValidateSaveData.SaveRestoreSelectionItems(Model.ParentModel.RestoreOptions, Model);

                //update summary list for restore summary page
                Model.ParentModel.SummaryList.Add(SharedResource.RestoreSummary_NumberOfItemsIncluded, ItemType.TEXT_IMAGE, ((RestoreSelectionItemCollection)Model.ParentModel.RestoreOptions.SelectionItems).Count.ToString(), null, SharedResource.Selection_list, null);
            }
            else if (direction == Direction.Backward)
            {
                // Going back reapplies the saved checks to the tree.
                MyTreeViewControl.SetCheckedNodes(Model.CheckedNodes);
            }
        }

        public override int HelpTopicID
        {
            get { return 0; }
        }

        //
        // Event handler for Select All button click event
        // 
        private void btnSelectAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            MyTreeViewControl.CheckAll();
        }

        //
        // Event handler for Deselect All button click event
        // 
        private void btnDeselectAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            MyTreeViewControl.UnCheckAll();
        }

        private void updateNextButton()
        {
            // For example, no checked node disables Next, and one or more enable it.
            this.canProceed = MyTreeViewControl.CheckedNodes.Count > 0;  
            this.CanNavigationChanged(this, TalviVel.UI.Shared.WizardFramework.UI.Sections.ActionCommand.Next);

            // For example, with two volumes checked the alternate-location box is cleared and
            // disabled; with exactly one it is enabled and keeps the user's setting.
            bool isSingleVolume = MyTreeViewControl.CheckedNodes.Count == 1;
            if (!isSingleVolume)
            {
                this.chkAlternateLocation.IsChecked = false;
            }
            this.chkAlternateLocation.IsEnabled = isSingleVolume;
        }
    }
}
