/*
 * Wizard page for vSphere restores where the user chooses a target host for virtual machines; it
 * is shown only when the restore mode is VirtualMachines. Activating binds the page to the
 * session's VMwareOptionsViewModel and listens for property changes. A SelectedVsphereHost change
 * hides the select-host prompt and enables Next. Leaving in either direction stops the listening,
 * and a forward move also saves the view model's values into the session's restore options. A
 * click handler opens a modal list of the restore selection items.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.WinCC.Workflows.Controls;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.WinCC.Workflows.VRARestoreWizardPages
{
    /// <summary>
    /// Interaction logic for VMwareOptions.xaml
    /// </summary>
    public partial class VMwareOptions : VRAWizardPage
    {
        /// <summary>
        /// Kept so that Navigating detaches the same view model's handler that Activating attached.
        /// </summary>
        private VMwareOptionsViewModel vMwareOptionsViewModel;
        /// <summary>
        /// Starts false and becomes true once a host is chosen; after that it stays true for the
        /// page's lifetime.
        /// </summary>
        private bool canProceed;

        public VMwareOptions(IWizardSession wizardSession)
            : base(wizardSession)
        {
            InitializeComponent();
            // The prompt asking for a host stays visible until SelectedVsphereHost changes.
            textBlockSelectHost.Visibility = Visibility.Visible;
        }

        public override void Navigating(Direction direction, CancelEventArgs e)
        {
            // The handler is detached on every departure and attached again by Activating, so each
            // visit holds one subscription.
            vMwareOptionsViewModel.PropertyChanged -= restoreViewModel_PropertyChanged;
            if (direction == Direction.Forward)
            {
                // Saving happens only on a forward move; going back leaves the restore options as
                // they were.
                ValidateSaveData.SaveVMWareOptions(this.restoreWizardSession.RestoreOptions, this.restoreWizardSession.VMwareOptionsViewModel);
            }
        }

        public override void Activating(Direction direction)
        {
            base.Activating(direction);
            this.DataContext = this.restoreWizardSession.VMwareOptionsViewModel;
            vMwareOptionsViewModel = this.restoreWizardSession.VMwareOptionsViewModel;
            vMwareOptionsViewModel.PropertyChanged += restoreViewModel_PropertyChanged;
        }

        void restoreViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change to the selected host counts as a choice; all other properties are
            // ignored.
            if (e.PropertyName == "SelectedVsphereHost")
            {
                textBlockSelectHost.Visibility = Visibility.Hidden;
                canProceed = true;
                this.CanNavigationChanged(this, ActionCommand.Next);
            }
        }

        public override bool Hidden
        {
            get
            {
                // The page is shown only for the VirtualMachines mode; every other mode hides it.
                if (((this.restoreWizardSession.RestoreOptions as VSphereRestoreOptions).RestoreMode == VSphereRestoreMode.VirtualMachines))
                {
                    return false;
                }
                return true;
            }
        }

        public override bool CanProceed
        {
            get
            {
                return canProceed;
            }
        }

        public override string DisplayName
        {
            get
            {
                return Messages.DisplayNameVMwareOptions;
            }
        }

        public override string DisplayDescription
        {
            get
            {
                return Messages.DisplayNameVMwareOptions;
            }
        }        

        private void SelectionList_Click(object sender, RoutedEventArgs e)
        {
            // Passes every selection item through unchanged as a sequence for the dialog's view
            // model.
            var selectionItems = from item in restoreWizardSession.RestoreOptions.SelectionItems
                                  select item;
            SelectionList ddlSelectionViewer = new SelectionList();
            ddlSelectionViewer.Owner = Window.GetWindow(this);
            // Help points at the dialog's topic while it is open. Because ShowDialog blocks until
            // the dialog closes, the line after it sets help back to this page's topic only after
            // the dialog is gone.
            WebHelpManager.WebHelp.CurrentSetHelpTopicID = ddlSelectionViewer.HelpTopicID;
            ddlSelectionViewer.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ddlSelectionViewer.DataContext = new SelectionListViewModel(selectionItems, VSphereRestoreMode.VirtualMachines);
            ddlSelectionViewer.ShowDialog();
            WebHelpManager.WebHelp.CurrentSetHelpTopicID = this.HelpTopicID;
        }       


        public override int HelpTopicID
        {
            get { return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.VMwareOptions); }
        }
    }
}
