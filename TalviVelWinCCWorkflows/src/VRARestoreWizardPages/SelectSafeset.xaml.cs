using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.WinCC.Workflows.Controls;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using System.ComponentModel;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using SafesetComboBox = TalviVel.WinCC.Workflows.Code.SafesetComboBox;
using TalviVel.UI.Shared.Utility;
using System.Diagnostics;
using TalviVel.UI.Shared.Logging;
using TalviVel.WinCC.UserControls.Code;

namespace TalviVel.WinCC.Workflows.VRARestoreWizardPages
{
    /// <summary>
    /// Interaction logic for SelectSafeset.xaml
    /// </summary>
    public partial class SelectSafeset : VRAWizardPage
    {
        /// <summary>
        /// View model of the session, cached on each Activating; it is null until the first
        /// Activating, so the PropertyChanged handler must not run before then.
        /// </summary>
        private VRASelectSafesetViewModel selectSafesetViewModel;
        /// <summary>
        /// Starts true so Next is allowed until an alternate-location or empty-combo change says
        /// otherwise; it is recomputed only when one of those three properties changes.
        /// </summary>
        private bool canProceed = true;
        private string passwordHint;
        /// <summary>
        /// Guards against subscribing twice, because Activating runs every time the page is shown
        /// and Navigating forward unsubscribes.
        /// </summary>
        private bool isEventPropertyChangedRegistered;
        
        public SelectSafeset(IWizardSession wizardSession)
            :base(wizardSession)
        {
            InitializeComponent();
            SetEncryptedJobImage();
            isEventPropertyChangedRegistered = false;
        }


        private void restoreViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to the chosen set or to either password field can change whether Next is
            // enabled, so the wizard is asked to query CanProceed again.
            if(e.PropertyName == "SelectedSafeset" ||
                e.PropertyName == "Password" ||
                e.PropertyName == "PasswordVerify")
            {
                this.CanNavigationChanged(this, ActionCommand.Next);
            }

            // A different backup set makes the earlier catalog selections and tree roots invalid,
            // so all three catalog browse models are cleared before the next pages load them
            // again.
            if (e.PropertyName == "SelectedSafeset" ||
                e.PropertyName == "SelectedSafesetId")
            {
                this.restoreWizardSession.CatalogBrowseViewModel.ResetRestoreSelectionItems();
                this.restoreWizardSession.CatalogBrowseViewModel.ResetRootNodes();
                this.restoreWizardSession.VMDKShareCatalogBrowseViewModel.ResetProperties();
                this.restoreWizardSession.VMShareCatalogBrowseViewModel.ResetProperties();
            }
            if (e.PropertyName == "IsAlternateSafesetLocationVisible" ||
                e.PropertyName == "AlternateSafesetLocationPath" || 
                e.PropertyName == "IsSafesetComboboxEmpty")
            {
                // Next is allowed when the location is not the alternate one, or when the
                // alternate path has text that is not only spaces, and in both cases only when the
                // set combo is not empty. For example, an alternate location with path "   "
                // blocks Next.
                this.canProceed =  
                    ((this.selectSafesetViewModel.SelectedSafesetLocation.LocationType != SafesetLocationType.AlternateSafesetLocation) ||
                     ((this.selectSafesetViewModel.AlternateSafesetLocationPath != null) && (this.selectSafesetViewModel.AlternateSafesetLocationPath.Trim() != string.Empty))) &&
                    (!this.selectSafesetViewModel.IsSafesetComboboxEmpty);
                this.CanNavigationChanged(this, ActionCommand.Next);
            }

        }

        /// <summary>
        /// verify and update connection tab, copy data to restore session
        /// Save data from the controls to RestoreOption object in the restoreWizardSession.
        /// 
        /// In this page, the data are as
        ///  Encrypted safeset, user may need specify the password to unlock it. 
        ///  This password is for the encrypted safeset and will only be used to test 
        ///  if this safeset can be unlocked by this password. It will be set to rehydrations later.
        ///  
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="e"></param>
        public override void Navigating(Direction direction, System.ComponentModel.CancelEventArgs e)
        {
            // handle when all safeset lists for agent have been deleted. 
            // we must prevent user from going to the next step with a non-existing safeset id
            if (direction == Direction.Forward && 
                ((string)SafesetsComboBox.Text).Trim() == string.Empty)
            {
                // Clears the id so the later pages never parse a set id that no longer exists.
                this.selectSafesetViewModel.SelectedSafesetId=string.Empty;
                e.Cancel = true;
                return;
            }

            // This runs only after the empty-text check, so ValidateSafeset always sees a set that
            // has text.
            if (direction == Direction.Forward && !ValidateSaveData.ValidateSafeset(this.restoreWizardSession.RestoreOptions, this.selectSafesetViewModel))
            {
                e.Cancel = true;
                return;
            }
 
            if (direction == Direction.Forward)
            {
                // Check if the catalogs have been downloaded successfully.
                DetectIfCatalogsDownloaded();
                // Unsubscribed when moving forward so that resets made while later pages run do
                // not clear the catalog selections; Activating subscribes again when the page
                // comes back.
                selectSafesetViewModel.PropertyChanged -= restoreViewModel_PropertyChanged;
                isEventPropertyChangedRegistered = false;
            }
        }

        /// <summary>
        /// Loads the catalog tree once to learn whether the catalog is present locally. Only a
        /// CatalogNotFound reason marks it as not downloaded; other catalog errors count as
        /// downloaded, and any other exception escapes.
        /// </summary>
        private void DetectIfCatalogsDownloaded()
        {
            try
            {                
                // UInt32.Parse throws if the id is empty or not numeric. Navigating blocks empty
                // combo text before this runs.
                var rootNodes = this.restoreWizardSession.Job.GetCatalogBrowseTree(UInt32.Parse(this.selectSafesetViewModel.SelectedSafesetId), null).RootNodes;
                this.restoreWizardSession.VRASelectSafesetViewModel.IsCatalogDownloaded = true;                                    
            }
            catch (UI.Shared.Business.Browsing.CatalogBrowsingBusinessException exception)
            {
                if (exception.Reason == UI.Shared.Business.Browsing.CatalogBrowsingBusinessException.ReasonType.CatalogNotFound)
                {
                    this.restoreWizardSession.VRASelectSafesetViewModel.IsCatalogDownloaded = false;
                }
                else
                {
                    this.restoreWizardSession.VRASelectSafesetViewModel.IsCatalogDownloaded = true;
                }
            }
        }
        /// <summary>
        /// update data from restore session to controls 
        /// Set data from RestoreOption object to the controls in the restoreWizardSession.
        /// 
        /// In the page, the data are:
        ///  Encrypted safeset, load the possible password to password controls 
        ///  
        /// </summary>
        /// <param name="direction"></param>
        public override void Activating(Direction direction)
        {
            // The combo settings and DataContext must be set before the handler is subscribed,
            // because the handler reads selectSafesetViewModel.
            base.Activating(direction);
            SafesetsComboBox.TimeZone = this.restoreWizardSession.VRASelectSafesetViewModel.Agent.AgentFeatures.TimeZoneInfo;
            // For jobs that are not native, the set cannot be changed.
            SafesetsComboBox.IsReadOnly = !this.restoreWizardSession.Job.NativeJob; //Disable combobox for non-native jobs
            this.DataContext = this.restoreWizardSession.VRASelectSafesetViewModel;
            this.selectSafesetViewModel = this.restoreWizardSession.VRASelectSafesetViewModel;
            // Both boxes get the stored password so that the two entries match when the page opens
            // again.
            this.passwordBox1.Password = this.restoreWizardSession.RestoreOptions.Password;
            this.passwordBox2.Password = this.restoreWizardSession.RestoreOptions.Password;
            this.passwordHint = this.restoreWizardSession.Job.EncryptionOptions.PasswordHint;

            if (!isEventPropertyChangedRegistered)
            {
                this.selectSafesetViewModel.PropertyChanged +=
                    new PropertyChangedEventHandler(restoreViewModel_PropertyChanged);
                isEventPropertyChangedRegistered = true;
            }
            // Reset first on each activation, so that switching to a mode other than file/folder
            // restore hides the button again.
            buttonAdvancedOptions.Visibility = Visibility.Hidden;
            comboBoxAvailableSources.IsEnabled = true;
            // The exact type is compared, so a subclass of VSphereRestoreOptions does not show
            // Advanced Options.
            if (this.restoreWizardSession.RestoreOptions.GetType() == typeof(VSphereRestoreOptions) && ((VSphereRestoreOptions)this.restoreWizardSession.RestoreOptions).RestoreMode
                    == VSphereRestoreMode.FileFolders)
            {
                buttonAdvancedOptions.Visibility = Visibility.Visible;
                //Source is mandatory for file/folder restore
                comboBoxAvailableSources.IsEnabled = false;
            }
        }

        public override string DisplayName
        {
            get
            {
                return Messages.DisplayNameSelectSafeset;
            }
        }

        /// <summary>
        /// read only, provides the description for this wizard page
        /// </summary>
        public override string DisplayDescription
        {
            get
            {
                return Messages.DisplayNameSelectSafeset;
            }
        }

        public override int HelpTopicID
        {
            get
            {
                return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.SelectSafeset);
            }
        }

        public override bool CanProceed
        {
            get
            {
                return this.canProceed;
            }
        }

        private void buttonPasswordHint_Click(object sender, RoutedEventArgs e)
        {
            // show the password hint as encrypting restore safeset
            PasswordHint passwordHintForm = new PasswordHint(this.passwordHint);
            passwordHintForm.Owner = Window.GetWindow(this);
            // The help topic follows the dialog while it is open and goes back to this page's
            // topic after it closes; ShowDialog blocks until then.
            WebHelpManager.WebHelp.CurrentSetHelpTopicID = passwordHintForm.HelpTopicID;
            passwordHintForm.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            passwordHintForm.ShowDialog();
            WebHelpManager.WebHelp.CurrentSetHelpTopicID = HelpTopicID;
        }

        public void SetEncryptedJobImage()
        {
            BitmapSource bmp = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Information.Handle, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            this.imgEncryptedJob.Source = bmp;
            this.imgEncryptedJob.Width = 16;
            this.imgEncryptedJob.Height = 16;
        }

        /// <summary>
        /// Event handler called when the Browse button is clicked.
        /// Causes a Browse dialog (UserControl) to be displayed with the agent file system, 
        /// for browsing locations to store the restore safeset location.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAlternateSafesetLocationBrowse_Click(object sender, RoutedEventArgs e)
        {
            // Clears the earlier pick so that a null SelectedNode after OK means nothing was
            // chosen, not a stale node.
            restoreWizardSession.VRASelectSafesetViewModel.BrowseDialogModel.SelectedNode = null;
            Browse browseControl = new Browse(restoreWizardSession.VRASelectSafesetViewModel.Agent, restoreWizardSession.VRASelectSafesetViewModel.BrowseDialogModel);

            browseControl.Owner = Window.GetWindow(this);
            WebHelpManager.WebHelp.CurrentSetHelpTopicID = browseControl.HelpTopicID;
            browseControl.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            
            if (browseControl.ShowDialog() == true)
            {
                if (this.selectSafesetViewModel.BrowseDialogModel.SelectedNode != null)
                {
                    // Setting this raises AlternateSafesetLocationPath, which recomputes
                    // canProceed.
                    this.selectSafesetViewModel.AlternateSafesetLocationPath = this.selectSafesetViewModel.BrowseDialogModel.SelectedNode.Id;
                }
                else
                {
                    LogManager.Logger.Error("Restore from an alternate safeset location: BrowseDialogModel has a null SelectedNode after selection");
                }
            }
            WebHelpManager.WebHelp.CurrentSetHelpTopicID = HelpTopicID;
        }

        private void buttonManagementConsoleUrl_Click(object sender, RoutedEventArgs e)
        {
            Uri uri = restoreWizardSession.VRASelectSafesetViewModel.ApplianceManagementConsoleURL;
            String urlToOpen = uri.ToString();
            // Opens the console URL in the default browser. A null ApplianceManagementConsoleURL
            // throws here.
            Process.Start(UI.Shared.Utility.WebBrowser.getDefaultWebBrowser(), urlToOpen);
        }

        private void passwordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            this.selectSafesetViewModel.Password = this.passwordBox1.Password;
            this.selectSafesetViewModel.PasswordVerify = this.passwordBox2.Password;
        }

        private void SafesetsComboBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Clearing the combo text clears the id at once, which through PropertyChanged resets
            // the catalog models.
            if (SafesetsComboBox.Text==null || SafesetsComboBox.Text.Trim() == string.Empty)
            {
                this.selectSafesetViewModel.SelectedSafesetId = string.Empty;               
            }            
        }

        private void buttonAdvancedOptions_Click(object sender, RoutedEventArgs e)
        {
            // A new options model is made on each click, built from the session's current job and
            // restore options.
            VRAOptionViewModel vRAOptionViewModel = new VRAOptionViewModel(restoreWizardSession.Job, restoreWizardSession.RestoreOptions);
            ShareOptions shareOptions = new ShareOptions(restoreWizardSession, vRAOptionViewModel);
            shareOptions.Owner = Window.GetWindow(this);
            WebHelpManager.WebHelp.CurrentSetHelpTopicID = shareOptions.HelpTopicID;
            shareOptions.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            shareOptions.ShowDialog();
            WebHelpManager.WebHelp.CurrentSetHelpTopicID=HelpTopicID;
        }
    }
}
