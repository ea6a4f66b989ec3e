/*
 * Wizard page for picking a virtual disk from the shared catalog during a VM file/folder restore.
 * Each activation binds the page to the session's view model, subscribes to its events and the
 * tree's node selection, and loads the root nodes for the safeset chosen earlier. Selecting a VM
 * node asks the view model to load that VM's disks, and a change to the selected disk name turns
 * the Next button on or off. Navigating away undoes the subscriptions and clears the tree, and
 * only forward navigation builds the restore selection and saves it into the restore options.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business;

namespace TalviVel.WinCC.Workflows.VRARestoreWizardPages
{
    /// <summary>
    /// Interaction logic for VMDKShareCatalogBrowse.xaml
    /// </summary>
    public partial class VMDKShareCatalogBrowse : VRAWizardPage
    {
        /// <summary>
        /// Starts false and becomes true only once a disk name is selected; a reported exception
        /// sets it back to false.
        /// </summary>
        private bool canProceed ;
        private VMDKShareCatalogBrowseViewModel vMDKShareCatalogBrowseViewModel;

        public VMDKShareCatalogBrowse(IWizardSession wizardSession)
            : base(wizardSession)
        {
            InitializeComponent();
            this.canProceed = false;
        }

        /// <summary>
        /// update data from restore session to controls 
        /// Set data from RestoreOption object to the controls in the restoreWizardSession.
        /// 
        /// In the page, the data are:
        /// 
        /// </summary>
        /// <param name="direction"></param>
        public override void Activating(Direction direction)
        {
            this.vMDKShareCatalogBrowseViewModel = restoreWizardSession.VMDKShareCatalogBrowseViewModel;
            this.DataContext = restoreWizardSession.VMDKShareCatalogBrowseViewModel;
            // These subscriptions are added on every activation and removed in Navigating, so the
            // two calls must stay paired or each handler would run once per extra activation.
            this.vMDKShareCatalogBrowseViewModel.PropertyChanged += new PropertyChangedEventHandler(vMDKShareCatalogBrowseViewModel_PropertyChanged);
            this.vMDKShareCatalogBrowseViewModel.ExceptionCaught += new EventHandler<ViewModelEventArgs>(vMDKShareCatalogBrowseViewModel_ExceptionCaught);
            this.MyTreeViewControl.NodeSelection += new UI.Shared.Windows.TreeViewControl.NodeEventHandler(MyTreeViewControl_NodeSelection);
            // Convert.ToUInt32 throws FormatException for an empty or non-numeric id; the safeset
            // page cancels forward navigation while its combo box text is empty.
            uint selectedid = Convert.ToUInt32(restoreWizardSession.VRASelectSafesetViewModel.SelectedSafesetId);

            // The tree is rebuilt from the view model on each activation because Navigating sets
            // RootNodes to null.
            MyTreeViewControl.RootNodes = vMDKShareCatalogBrowseViewModel.LoadRootNodes(restoreWizardSession.Job, selectedid, restoreWizardSession.RestoreOptions);

            //This sets selected node based on what is selected in the backend
            MyTreeViewControl.SelectedNode = vMDKShareCatalogBrowseViewModel.SelectedVMNode;
            MyTreeViewControl.SelectionMode = TalviVel.UI.Shared.Windows.TreeViewSelectionModes.Files;

            // The base call comes last, after the data context and tree are ready.
            base.Activating(direction);
        }

        /// <summary>
        ///  verify and update connection tab, copy data to restore session
        /// Save data from the controls to RestoreOption object in the restoreWizardSession.
        /// 
        /// In this page, the data are as
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="e"></param>
        public override void Navigating(Direction direction, System.ComponentModel.CancelEventArgs e)
        {
            // Removing a newly created delegate still works because delegate equality compares
            // target and method, not the instance.
            this.vMDKShareCatalogBrowseViewModel.PropertyChanged -= new PropertyChangedEventHandler(vMDKShareCatalogBrowseViewModel_PropertyChanged);
            this.MyTreeViewControl.NodeSelection -= new UI.Shared.Windows.TreeViewControl.NodeEventHandler(MyTreeViewControl_NodeSelection);
            this.vMDKShareCatalogBrowseViewModel.ExceptionCaught -= new EventHandler<ViewModelEventArgs>(vMDKShareCatalogBrowseViewModel_ExceptionCaught);
            
            // Releases the loaded nodes so a later activation starts from a fresh tree.
            MyTreeViewControl.RootNodes = null;

            // Going back discards the selection; only Next commits it to the restore options.
            if (direction == Direction.Forward)
            {
                // The selection items must be constructed before they are saved, since the save
                // reads them from the view model.
                vMDKShareCatalogBrowseViewModel.ConstructRestoreSelectionItems();
                ValidateSaveData.SaveRestoreSelectionItems(restoreWizardSession.RestoreOptions, this.vMDKShareCatalogBrowseViewModel);
            }
        }

        void vMDKShareCatalogBrowseViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the selected disk name affects whether Next is allowed; other property changes
            // are ignored.
            if (e.PropertyName == "SelectedVMDKName" )
               this.updateNextButton();
        }

        private void updateNextButton()
        { 
            // A null or empty name blocks Next, for example after a different VM is selected and
            // no disk is chosen yet.
            if(string.IsNullOrEmpty(this.vMDKShareCatalogBrowseViewModel.SelectedVMDKName))
            {
                this.canProceed = false;
                this.CanNavigationChanged(this, ActionCommand.Next);
            }
            else
            {
                this.canProceed = true;
                this.CanNavigationChanged(this, ActionCommand.Next);
            }
        }

        private void vMDKShareCatalogBrowseViewModel_ExceptionCaught(object sender, ViewModelEventArgs e)
        {
            this.canProceed = false;
            //Lets default it to Unknow error which will be the case when we do now know what is the cause.
            string message = SharedResource.LoadDataFailed;
            // The exact type check means a subclass of the catalog exception falls back to the
            // generic message.
            if (e.ViewModelException != null && e.ViewModelException.GetType() == typeof(UI.Shared.Business.Browsing.CatalogBrowsingBusinessException))
            {
                // SocketError maps to the browse-failed text and CatalogNotFound to the
                // missing-catalog text; any other reason keeps the generic load-failed text.
                switch (((UI.Shared.Business.Browsing.CatalogBrowsingBusinessException)e.ViewModelException).Reason)
                {
                    case UI.Shared.Business.Browsing.CatalogBrowsingBusinessException.ReasonType.SocketError:
                        message = Messages.BrowseCatalogFailed;
                        break;
                    case UI.Shared.Business.Browsing.CatalogBrowsingBusinessException.ReasonType.CatalogNotFound:
                        message = Messages.CatalogFileMissing;
                        break;
                }
            }
            MessageBox.Show(message, Messages.MessageBoxErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        private void MyTreeViewControl_NodeSelection(object sender, UI.Shared.Windows.NodeEventArgs e)
        {
            // The node is read from the tree control's current selection rather than from the
            // event arguments.
            UI.Shared.Business.Browsing.INode selectedNode = MyTreeViewControl.SelectedNode;
            this.vMDKShareCatalogBrowseViewModel.LoadVMDKForSelectedVM(selectedNode, this.restoreWizardSession.Job.JobReference);
        }

        public override string DisplayName
        {
            get
            {
                return Messages.DisplayNameShareCatalogBrowse;
            }
        }

        /// <summary>
        /// read only, provides the description for this wizard page
        /// </summary>
        public override string DisplayDescription
        {
            get
            {
                return Messages.DisplayNameShareCatalogBrowse;
            }
        }

        /// <summary>
        /// Shared catalog page is shown only for a VM file-folder restore without single VM mount support
        /// </summary>
        public override bool Hidden
        {
            get 
            { 
                // Shown only when the restore mode is FileFolders and the job lacks single VM
                // mount support; for example, FileFolders with SupportSingleVMMount true hides the
                // page.
                return !((this.restoreWizardSession.RestoreOptions as VSphereRestoreOptions).RestoreMode == VSphereRestoreMode.FileFolders) || ((VSphereJob)this.restoreWizardSession.Job).SupportSingleVMMount();
            }
        }

        public override int HelpTopicID
        {
            get
            {
                return UserControls.Code.HelpIdConverter.ConvertHelpResourceToID(UserControls.Resources.ContextSensitiveHelpTopics.VRASharedCatalogBrowse);
            }
        }

        public override bool CanProceed
        {
            get
            {
                return this.canProceed;
            }
        }
    }
}
