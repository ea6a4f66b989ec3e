/*
 * A window that edits the shared restore options through a VRAOptionViewModel supplied by the
 * caller. While the window is active it listens for MountTimeout and ShowMountTimeoutWarning
 * changes and disables OK whenever the warning is shown. OK saves the view model into the
 * session's restore options and closes the window, while Cancel closes it without saving. F1 opens
 * web help, and the window uses system control colours unless it runs on Windows older than
 * version 6.
 */
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Windows;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.WinCC.Workflows.Code;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TalviVel.WinCC.Workflows.VRARestoreWizardPages
{
    /// <summary>
    /// Interaction logic for ShareOptions.xaml
    /// </summary>
    public partial class ShareOptions : Window, IHelp
    {
        private VRAOptionViewModel optionViewModel;
        private RestoreWizardSession restoreSession;
        /// <summary>
        /// A major version below 6 means a Windows release older than NT 6.0.
        /// </summary>
        private bool runningClassicWindowsOS = System.Environment.OSVersion.Version.Major < 6;

        #region Constructor
        public ShareOptions(IWizardSession wizardSession, VRAOptionViewModel viewModel)
        {
            InitializeComponent();
            // The cast throws if the session is not a RestoreWizardSession, because OK later needs
            // its RestoreOptions.
            restoreSession = (RestoreWizardSession)wizardSession;
            optionViewModel = viewModel;            
            // Bindings edit the same view model that OK later saves.
            DataContext = viewModel;
            ApplyStyle();
            buttonOK.Focus();
        }
        #endregion

        private void Window_Activated(object sender, EventArgs e)
        {
            // Activated can fire many times, so the handler is removed before it is added again.
            optionViewModel.PropertyChanged -= optionViewModel_PropertyChanged;
            optionViewModel.PropertyChanged += optionViewModel_PropertyChanged;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Unsubscribing here stops the view model's event from holding and calling into the
            // window after it closes.
            optionViewModel.PropertyChanged -= optionViewModel_PropertyChanged;
            base.OnClosed(e);
        }

        private void optionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property names are matched as strings, and the button reads the warning flag
            // itself rather than the changed value.
            if (e.PropertyName == "MountTimeout" ||
                e.PropertyName == "ShowMountTimeoutWarning")
            {
                // Toggle our buttons based on whether the warning is visible
                buttonOK.IsEnabled = !optionViewModel.ShowMountTimeoutWarning;
            }
        }

        #region Methods
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The button state only follows events received after activation, so the warning is
            // checked again here. While it shows, OK neither saves nor closes.
            if (!optionViewModel.ShowMountTimeoutWarning)
            {
                ValidateSaveData.SaveOptions(restoreSession.RestoreOptions, optionViewModel);
                Close();
            }                
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is saved, but edits already made through bindings stay in the view model.
            this.Close();
        }

        public void ApplyStyle()
        {
            var converter = new BrushConverter();
            var darkBlue = (Brush)converter.ConvertFromString("#003399");            
            // On a classic OS the backgrounds from the XAML are kept.
            if (!runningClassicWindowsOS)
            {
                this.Background = SystemColors.ControlBrush;
                windowButtonBar.Background = SystemColors.ControlBrush;
            }
        }

        #endregion

        /// <summary>
        /// Define HelpTopicID
        /// </summary>
        public int HelpTopicID
        {
            get { return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.VRASharedOptions); }
        }

        private void keyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                WebHelpManager.WebHelp.DisplayWebHelp();
            }
        }
    }
}
