/*
 * A vSphere restore wizard page where the user picks the destination datastore. The page is shown
 * only when the restore mode is VirtualMachines. Activating binds the page to the session's
 * DestinationDatastoreViewModel and listens for its changes, and a change of
 * SelectedVsphereDatastore hides the prompt and enables Next. Navigating stops listening and, when
 * moving forward, saves the datastore into the restore options and copies it to the VMware options
 * view model. A button opens a modal SelectionList dialog over the restore's selection items.
 */
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.WinCC.Workflows.Controls;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TalviVel.WinCC.Workflows.VRARestoreWizardPages
{
    /// <summary>
    /// Interaction logic for DestinationDatastore
    /// </summary>
    public partial class DestinationDatastore : VRAWizardPage
    {
        /// <summary>
        /// Set in Activating and used in Navigating, so Activating must run before Navigating.
        /// </summary>
        DestinationDatastoreViewModel destinationDatastoreViewModel;
        private bool canProceed = true;

        /// <summary>
        /// Contructor with Wizard session as parameter.
        /// </summary>
        /// <param name="wizardSession">Wizard Session</param>
        public DestinationDatastore(IWizardSession wizardSession) : 
            base(wizardSession)
        {
            InitializeComponent();
            textBlockSelectDatastore.Visibility = Visibility.Visible;  //Visible by default
            // Overrides the field's initial true so that Next stays disabled until a datastore is
            // chosen.
            canProceed = false;
        }

        public override void Navigating(Direction direction, CancelEventArgs e)
        {
            // Activating subscribes again on every visit, so the handler is removed in both
            // directions to avoid stacking duplicate handlers.
            destinationDatastoreViewModel.PropertyChanged -= restoreViewModel_PropertyChanged;
            if (direction == Direction.Forward)
            {
                // The session view model saved here is the same object cached in
                // destinationDatastoreViewModel during Activating.
                ValidateSaveData.SaveDestinationDatastore(restoreWizardSession.RestoreOptions, restoreWizardSession.DestinationDatastoreViewModel);
                restoreWizardSession.VMwareOptionsViewModel.SelectedDatastore = destinationDatastoreViewModel.SelectedVsphereDatastore;
            }
        }

        public override void Activating(Direction direction)
        {
            base.Activating(direction);
            DataContext = restoreWizardSession.DestinationDatastoreViewModel;
            destinationDatastoreViewModel = restoreWizardSession.DestinationDatastoreViewModel;
            destinationDatastoreViewModel.PropertyChanged += restoreViewModel_PropertyChanged;
        }

        private void restoreViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is matched as a string, so renaming the view model property would
            // stop Next from ever being enabled.
            if (e.PropertyName == "SelectedVsphereDatastore")
            {
                textBlockSelectDatastore.Visibility = Visibility.Hidden;
                canProceed = true;
                // Asks the wizard to read CanProceed again so the Next button reflects the new
                // state.
                CanNavigationChanged(this, ActionCommand.Next);
            }
        }

        /// <summary>
        /// IsPageHidden - Indicates whether the page should be displayed
        /// </summary>
        public override bool Hidden
        {
            get
            {
                // Every mode except VirtualMachines hides the page, so a VirtualDiskFiles restore
                // skips it.
                if ((restoreWizardSession.RestoreOptions as VSphereRestoreOptions).RestoreMode != VSphereRestoreMode.VirtualMachines)
                {
                    return true;
                }

                return false;
            }
        }

        public override bool CanProceed
        {
            get { return canProceed; }
        }

        public override string DisplayName
        {
            get { return Messages.DisplayNameDestinationDatastore; }
        }

        public override string DisplayDescription
        {
            get { return Messages.DisplayNameDestinationDatastore; }
        }

        public override int HelpTopicID
        {
            get { return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.DestinationDatastore); }
        }

        private void SelectionList_Click(object sender, RoutedEventArgs e)
        {
            // The identity projection gives a lazy sequence over the options' SelectionItems, and
            // the dialog's view model receives that sequence.
            var items = restoreWizardSession.RestoreOptions.SelectionItems.Select(item => (item));

            var dlg = new SelectionList();
            dlg.Owner = System.Windows.Window.GetWindow(this);
            // The help topic follows the dialog while it is open, and ShowDialog blocks until the
            // dialog closes, so the page's own topic is restored afterwards.
            WebHelpManager.WebHelp.CurrentSetHelpTopicID = dlg.HelpTopicID;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            dlg.DataContext = new SelectionListViewModel(items, VSphereRestoreMode.VirtualMachines);
            dlg.ShowDialog();
            WebHelpManager.WebHelp.CurrentSetHelpTopicID = HelpTopicID;
        }
    }
}
