/*
 * Wizard step of the restore-from-another-computer flow that downloads the selected safeset's
 * catalogs from the vault and then advances by itself. It is hidden once the view model reports
 * the catalogs as downloaded. A forward activation subscribes to the view model's completed and
 * failed events and starts DownloadCatalogsAsync. Completion queues forward navigation, and
 * failure queues a warning followed by a backward step, both through the dispatcher. Going back or
 * exiting detaches both handlers and aborts the download.
 */
using System;
using System.ComponentModel;
using System.Windows;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.WinCC.Workflows.Code;

namespace TalviVel.WinCC.Workflows.VRARestoreFromAnotherComputerWizardPages
{
    public partial class DownloadCatalogs : VRAWizardPage
    {
        /// <summary>
        /// Only ever set to false, so Next stays disabled and only the page's own NavigateDirection
        /// calls move the wizard.
        /// </summary>
        private bool canProceed;
        private delegate void ShowErrorMessageAndGoBackDelegate(string message, string title);

        public DownloadCatalogs(IWizardSession wizardsession)
            : base(wizardsession) 
        {
            InitializeComponent();
            canProceed = false;
        }

        public override void Navigating(Direction direction, CancelEventArgs e)
        {
            if (direction == Direction.Backward)
            {
                UnsubscribeAndAbortProcess();
            }
        }

        public override void Exiting(CancelEventArgs e)
        {
            UnsubscribeAndAbortProcess();
        }

        /// <summary>
        /// The handlers are removed before the abort, so a completion or failure raised afterwards
        /// no longer reaches this page.
        /// </summary>
        private void UnsubscribeAndAbortProcess()
        {
            restoreWizardSession.VRASelectSafesetViewModel.DownloadCatalogsFromVaultCompleted -= SelectedSafesetViewModel_DownloadCatalogsFromVaultCompleted;
            restoreWizardSession.VRASelectSafesetViewModel.DownloadCatalogsFromVaultFailed -= SelectedSafesetViewModel_DownloadCatalogsFromVaultFailed;
            restoreWizardSession.VRASelectSafesetViewModel.AbortDownloadCatalogsAsync();
        }

        public override void Activating(Direction direction) 
        {
            base.Activating(direction);
            // The shared view model becomes the binding source on each activation, so the XAML
            // shows the session's download state.
            this.DataContext = this.restoreWizardSession.VRASelectSafesetViewModel;
            if (direction == Direction.Backward)
            {
                // Arriving backward skips to the previous page rather than starting another
                // download.
                NavigateDirection(this, Direction.Backward);
            }
            else
            {
                // Handlers are attached before the download starts so a fast completion or failure
                // is not missed. Any left from an earlier forward visit are removed first.
                restoreWizardSession.VRASelectSafesetViewModel.DownloadCatalogsFromVaultCompleted -= SelectedSafesetViewModel_DownloadCatalogsFromVaultCompleted;
                restoreWizardSession.VRASelectSafesetViewModel.DownloadCatalogsFromVaultFailed -= SelectedSafesetViewModel_DownloadCatalogsFromVaultFailed;
                restoreWizardSession.VRASelectSafesetViewModel.DownloadCatalogsFromVaultCompleted += SelectedSafesetViewModel_DownloadCatalogsFromVaultCompleted;
                restoreWizardSession.VRASelectSafesetViewModel.DownloadCatalogsFromVaultFailed += SelectedSafesetViewModel_DownloadCatalogsFromVaultFailed;
                restoreWizardSession.VRASelectSafesetViewModel.DownloadCatalogsAsync();
            }
        }

        /// <summary>
        /// The exception itself is not shown; the user sees the fixed catalog-failure text.
        /// </summary>
        private void SelectedSafesetViewModel_DownloadCatalogsFromVaultFailed(Exception error)
        {
            string message = SharedResource.DownloadCatalogFailed;
            string title = Messages.MessageBoxWarningTitle;
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ShowErrorMessageAndGoBackDelegate(ShowErrorMessageAndGoBack), message, title);
        }

        private void ShowErrorMessageAndGoBack(string message, string title)
        {
            // Blocks until OK is pressed, so the backward step follows the user's dismissal.
            System.Windows.MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Warning);
            NavigateDirection(this, Direction.Backward);
        }

        private void SelectedSafesetViewModel_DownloadCatalogsFromVaultCompleted()
        {
            // Queued rather than called directly, so navigation runs on the page's dispatcher
            // thread.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new WizardPageNavigateRequestHandler(NavigateDirection), this, Direction.Forward);
        }

        public override bool Hidden
        {
            // Once the catalogs have been downloaded, the wizard can skip this page.
            get { return restoreWizardSession.VRASelectSafesetViewModel.IsCatalogDownloaded; }
        }

        public override bool CanProceed
        {
            get { return canProceed; }
        }

        public override string DisplayName
        {
            get { return TalviVel.UI.Shared.Resources.Messages.DisplayNameDownloadCatalog; }
        }

        public override string DisplayDescription
        {
            get { return TalviVel.UI.Shared.Resources.Messages.DisplayNameDownloadCatalog; }
        }

        public override int HelpTopicID
        {
            get { return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.DownloadCatalogs); }
        }
    }
}
