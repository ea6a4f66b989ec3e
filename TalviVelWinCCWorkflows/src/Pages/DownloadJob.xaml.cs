/*
 * Runs a wizard step that loads the selected job's information through the shared view model and
 * then moves on by itself, or shows a warning and steps back. On a forward activation it
 * subscribes to the model's completion and failure events and starts LoadJobInformation. Each
 * handler hands its work to the page's dispatcher, so the message box and navigation run on the
 * page's UI thread. On success it copies the job, vault, safesets and, depending on the wizard
 * type, the restore options into the parent model before navigating forward. In the
 * SelectJobToRestore flow a finished job download instead closes the whole wizard with a true
 * dialog result.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.WinCC.UserControls;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.WinCC.Workflows.Code;

namespace TalviVel.WinCC.Workflows.Pages
{
    /// <summary>
    /// Interaction logic for DownloadJob.xaml
    /// </summary>
    public partial class DownloadJob : WizardPage<MountSelectJobViewModel>
    {
        /// <summary>
        /// Guards the subscriptions in OnActivated so that repeated forward activations of the same
        /// page don't attach the handlers again, which would make each event run its handler twice.
        /// </summary>
        bool isEventRegistered = false;
        /// <summary>
        /// Delegate types matching ShowErrorMessageAndGoBack and CloseWizard, so that those methods
        /// can be queued through Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void ShowErrorMessageAndGoBackDelegate(string message, string title);
        private delegate void UpdateJobInformationInWizard();
        

        public DownloadJob()
        {
            InitializeComponent();
            // Next stays disabled; the page advances only through its own NavigateDirection call
            // once loading completes.
            canProceed = false;
        }

        public override void OnNavigating(Direction direction, CancelEventArgs e)
        {
            if (direction == Direction.Backward)
            {
                // Asks the model to abort the asynchronous job-info load when the user goes back.
                Model.AbortLoadingJobInfoAsync();
            }
        }

        public override void Exiting(CancelEventArgs e)
        {
            // Exiting the wizard aborts the load, whatever the direction.
            Model.AbortLoadingJobInfoAsync();
        }

        #region WizardPage methods

        public override void OnActivated(Direction direction)
        {
            // Arriving backward passes straight through to the page before instead of starting
            // another load, because a forward activation always reloads and then navigates forward
            // again.
            if (direction == Direction.Backward)
            {
                NavigateDirection(this, Direction.Backward);
            }
            else 
            {
                if (!this.isEventRegistered)
                {
                    Model.GetJobInfoCompleted += mountSelectJobViewModel_LoadJobInfoCompleted;
                    Model.DownloadJobFromVaultFailed += mountSelectJobViewModel_DownloadJobFromVaultFailed;
                    Model.LoadJobInfoFailed += mountSelectJobViewModel_LoadJobInfoFailed;
                    // JobDownloadCompleted is wired only for SelectJobToRestore, the flow in which
                    // this page ends the wizard; the wizard type is checked only at the first
                    // registration.
                    if (Model.ParentModel.WizType == WizardType.SelectJobToRestore)
                    {
                        Model.JobDownloadCompleted += mountSelectJobViewModel_JobDownloadCompleted;
                    }
                    isEventRegistered = true;
                }
                // Runs on every forward activation, after the handlers are in place; the outcome
                // arrives through one of the events above.
                Model.LoadJobInformation();
            }
        }

        /// <summary>
        /// Maps the load error to a shared resource message, for example LoadSafesetsFailed shows
        /// SharedResource.LoadSafesetsFailed; any unlisted value falls back to the LoadJobFailed
        /// text.
        /// </summary>
        private void mountSelectJobViewModel_LoadJobInfoFailed(LoadJobInfoError error)
        {
            string message;
            string title = Messages.MessageBoxWarningTitle;
            switch (error)
            {
                case LoadJobInfoError.LoadJobFailed:
                    message = SharedResource.LoadJobFailed;
                    break;
                case LoadJobInfoError.LoadSafesetsFailed:
                    message = SharedResource.LoadSafesetsFailed;
                    break;
                case LoadJobInfoError.LoadVaultFailed:
                    message = SharedResource.LoadVaultFailed;
                    break;
                default:
                    message = SharedResource.LoadJobFailed;
                    break;
            }
            // Queued on the UI dispatcher, so the message box and the backward navigation run on
            // the page's thread whichever thread raised the event.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ShowErrorMessageAndGoBackDelegate(ShowErrorMessageAndGoBack), message, title);
      
        }

        private void mountSelectJobViewModel_JobDownloadCompleted(object sender, EventArgs e)
        {
            if (Model.ParentModel.WizType == WizardType.SelectJobToRestore)
            {
                // Closing the window ends the wizard with DialogResult true instead of moving to
                // another page.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new UpdateJobInformationInWizard(CloseWizard));                
            }
        }

        private void mountSelectJobViewModel_LoadJobInfoCompleted(object sender, EventArgs e)
        {
            // Copies the loaded results into the parent model so that later pages can read them
            // from there.
            Model.ParentModel.Job = Model.Job;
            Model.ParentModel.Vault = Model.Vault;
            // Restore takes the loaded restore options. Mount first requires a vault that supports
            // random restore; if it doesn't, the page warns and goes back without storing safesets
            // or navigating forward, and if it does, Mount uses the job's default options. Other
            // wizard types leave the parent's restore options unchanged.
            switch (Model.ParentModel.WizType)
            {                    
                case WizardType.Restore:
                    Model.ParentModel.RestoreOptions = Model.RestoreOptions;
                    break;
                case WizardType.Mount:
                    if (!Model.Job.IsVaultSupportRandomRestore)
                    {
                        string message = Messages.VaultNotSupportedMount;
                        string title = Messages.MessageBoxWarningTitle;
                        this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ShowErrorMessageAndGoBackDelegate(ShowErrorMessageAndGoBack), message, title);
                        return;
                    }                    
                    Model.ParentModel.RestoreOptions = Model.ParentModel.Job.GetDefaultRestoreOptions();                    
                    break;
            }
                    
            Model.ParentModel.Safesets = Model.Safesets;
            // Forward navigation is queued as the last step, after every parent-model field has
            // been set.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new WizardPageNavigateRequestHandler(NavigateDirection), this, Direction.Forward);
        }

        private void CloseWizard()
        {
            // Assumes the page is hosted in a WinCCWizard window. Setting DialogResult applies to
            // a window shown with ShowDialog and reports success to its caller before Close.
            WinCCWizard wizardWindow = (this.ParentContainer as WinCCWizard);
            wizardWindow.DialogResult = true;
            wizardWindow.Close();            
        }


       

        /// <summary>
        /// Chooses the warning text for a failed download from the vault; DownloadJobFailed and any
        /// unlisted value share the generic download message.
        /// </summary>
        private void mountSelectJobViewModel_DownloadJobFromVaultFailed(DownloadJobFromVaultError error)
        {
            string message;
            string title = Messages.MessageBoxWarningTitle;
            switch (error)
            {
                case DownloadJobFromVaultError.DeleteJobFailed:
                    message = SharedResource.DeleteDownloadedJobFailed;
                    break;
                case DownloadJobFromVaultError.InvalidJobTypeForAgent:
                    message = SharedResource.InvalidJobTypeForRestoreFromAnotherComputer;
                    break;
                case DownloadJobFromVaultError.DownloadJobFailed:
                default:
                    message = SharedResource.DownloadJobFromVaultFailed;
                    break;
            }
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ShowErrorMessageAndGoBackDelegate(ShowErrorMessageAndGoBack), message, title);

        }

        private void ShowErrorMessageAndGoBack(string message, string title)
        {
            // Fully qualified because both System.Windows and System.Windows.Forms are imported
            // and each has a MessageBox. The call blocks until OK is pressed, so the backward step
            // happens only after the user dismisses the warning.
            System.Windows.MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Warning);
            NavigateDirection(this, Direction.Backward);
        }

        #endregion

        #region Properties

        public override string DisplayName
        {
            get { return Messages.DisplayNameDownloadJob; }
        }

        public override string DisplayDescription
        {
            // The description reuses the display-name text.
            get { return Messages.DisplayNameDownloadJob; }
        }

        public override int HelpTopicID
        {
            get { return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.DownloadJob); }
        }

        #endregion
    }
}
