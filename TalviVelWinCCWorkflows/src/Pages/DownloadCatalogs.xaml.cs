/*
 * Wizard step that downloads catalogs for the selected safeset and then leaves the page by itself.
 * A forward activation subscribes to the view model's completed and failed events and starts the
 * asynchronous download. Completion queues a forward navigation on the page's dispatcher. Failure
 * queues a warning box followed by a backward navigation. Navigating backward or exiting the
 * wizard removes both handlers and aborts the download, and the page stays hidden once the
 * catalogs are marked as downloaded.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.Resources;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.UI.Shared.WizardFramework.UI.Windows;

namespace TalviVel.WinCC.Workflows.Pages
{
    /// <summary>
    /// Interaction logic for DownloadCatalogs.xaml
    /// </summary>
    public partial class DownloadCatalogs : WizardPage<SelectSafesetViewModel>
    {
        public DownloadCatalogs()
        {
            InitializeComponent();

            // Next stays disabled; the page leaves only through the navigation it requests itself.
            canProceed = false;
        }

        public override void OnNavigating(Direction direction, CancelEventArgs e)
        {
            // Leaving backward removes the handlers and aborts the download, so a late result
            // cannot navigate away from a page that is no longer shown.
            if (direction == Direction.Backward)
            {
                UnsubscribeAndAbortProcess();
            }
        }

        /// <summary>
        /// Closing the wizard stops the download in the same way.
        /// </summary>
        public override void Exiting(CancelEventArgs e)
        {
            UnsubscribeAndAbortProcess();
        }

        void UnsubscribeAndAbortProcess()
        {
            // Removal works with a new delegate instance because delegates compare equal when
            // target and method match.
            Model.DownloadCatalogsFromVaultCompleted -= new SelectSafesetViewModel.DownloadCatalogsFromVaultCompletedHandler(SelectedSafesetViewModel_DownloadCatalogsFromVaultCompleted);

            Model.DownloadCatalogsFromVaultFailed -= new SelectSafesetViewModel.DownloadCatalogsFromVaultFailedHandler(SelectedSafesetViewModel_DownloadCatalogsFromVaultFailed);

            Model.AbortDownloadCatalogsAsync();
        }

        public override void OnActivated(Direction direction)
        {
            if (direction == Direction.Backward)
            {
                // Arriving backward from a later page passes straight on to the previous page
                // instead of downloading again.
                NavigateDirection(this, Direction.Backward);
            }
            else
            {
                // Handlers left from an earlier forward visit are removed before they are added
                // again, so the same handler is never subscribed twice.
                Model.DownloadCatalogsFromVaultCompleted -= new SelectSafesetViewModel.DownloadCatalogsFromVaultCompletedHandler(SelectedSafesetViewModel_DownloadCatalogsFromVaultCompleted);
                Model.DownloadCatalogsFromVaultFailed -= new SelectSafesetViewModel.DownloadCatalogsFromVaultFailedHandler(SelectedSafesetViewModel_DownloadCatalogsFromVaultFailed);
                Model.DownloadCatalogsFromVaultCompleted += new SelectSafesetViewModel.DownloadCatalogsFromVaultCompletedHandler(SelectedSafesetViewModel_DownloadCatalogsFromVaultCompleted);
                
                Model.DownloadCatalogsFromVaultFailed += new SelectSafesetViewModel.DownloadCatalogsFromVaultFailedHandler(SelectedSafesetViewModel_DownloadCatalogsFromVaultFailed);

                // Started only after both handlers are attached, so the result cannot arrive
                // before anyone listens.
                Model.DownloadCatalogsAsync();

            }
        }


        private void SelectedSafesetViewModel_DownloadCatalogsFromVaultFailed(Exception error)
        {
            string message = SharedResource.DownloadCatalogFailed;
            string title = Messages.MessageBoxWarningTitle;

            // BeginInvoke queues the message and the navigation on the page's dispatcher and
            // returns at once.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ShowErrorMessageAndGoBackDelegate(ShowErrorMessageAndGoBack), message, title);
        }
        
        private delegate void ShowErrorMessageAndGoBackDelegate(string message, string title);

        private void ShowErrorMessageAndGoBack(string message, string title)
        {
            // MessageBox.Show blocks until the user dismisses it, so the wizard goes back only
            // after the warning is acknowledged.
            MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Exclamation);

            NavigateDirection(this, Direction.Backward);
        }

        private void SelectedSafesetViewModel_DownloadCatalogsFromVaultCompleted()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new WizardPageNavigateRequestHandler(NavigateDirection), this, Direction.Forward);
        }
        public override bool Hidden
        {
            get
            {
                // If the lookup yields null, the page counts as downloaded and is hidden.
                bool isCatalogDownloaded = true;
                var SelectSafesetViewModel = ((SelectSafesetViewModel)((WinCCWizard)this.ParentContainer).Model.ViewModels[typeof(SelectSafesetViewModel).Name]);

                if (SelectSafesetViewModel != null)
                {
                    isCatalogDownloaded = SelectSafesetViewModel.IsCatalogDownloaded;
                }

                return isCatalogDownloaded;
            }
        }

        public override string DisplayName
        {
            get { return Messages.DisplayNameDownloadCatalog; }
        }

        public override string DisplayDescription
        {
            get { return Messages.DisplayNameDownloadCatalog; }
        }

        public override int HelpTopicID
        {
            get { return HelpIdConverter.ConvertHelpResourceToID(TalviVel.WinCC.UserControls.Resources.ContextSensitiveHelpTopics.DownloadCatalogs); }
        }
    }
}
