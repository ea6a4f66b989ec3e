/*
 * Modal share-options dialog bound to a ShareOptionViewModel. The model is stored and also set as
 * the DataContext. The window subscribes to the model's property changes on every activation,
 * removing the handler first so it is attached once, and unsubscribes when closed. While the model
 * reports a mount-timeout warning, the OK button is disabled. OK and Cancel set DialogResult to
 * true or false and close the window, and F1 opens web help.
 */
using System;
using System.Windows;
using System.Windows.Media;
using TalviVel.UI.Shared.Resources;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.UI.Shared.WizardFramework.UI.Windows;

namespace TalviVel.WinCC.Workflows.Pages
{
    /// <summary>
    /// Interaction logic for ShareOptions.xaml
    /// </summary>
    public partial class ShareOptions : Window, IHelp
    {        
        public ShareOptionViewModel Model;
        private bool runningClassicWindowsOS = Environment.OSVersion.Version.Major < 6; //WinXP, Win2K3
        public ShareOptions(ShareOptionViewModel viewModel)
        {
            InitializeComponent();
            this.Model = viewModel;
            this.DataContext = viewModel;
            // Detaches on Closed so the view model no longer holds a reference to the closed
            // dialog.
            this.Closed += (s, args) => this.Model.PropertyChanged -= this.Model_PropertyChanged;
            ApplyStyle();
            buttonOK.Focus();            
        }

        /// <summary>
        /// Activated can fire many times; the handler is removed before it is added, so it is
        /// attached only once.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            // Removing a handler that is not attached does nothing, so this is valid on the first
            // activation too.
            this.Model.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.Model_PropertyChanged);
            this.Model.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.Model_PropertyChanged);
        }

        private void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "MountTimeout" || e.PropertyName == "ShowMountTimeoutWarning")
            {
                // OK is enabled exactly while ShowMountTimeoutWarning is false.
                buttonOK.IsEnabled = !this.Model.ShowMountTimeoutWarning;
            }
        }

        // Handles the OK button click event
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        // Handles the Cancel button click event
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();       
        }

        public void ApplyStyle()
        {
            BrushConverter brushConvert = new BrushConverter();

            Brush titleBarBrush = (Brush)brushConvert.ConvertFrom("#003399"); //Blue
            // On the classic systems the window keeps its default background.
            if (!runningClassicWindowsOS)
            {
                this.Background = SystemColors.ControlBrush;
                this.windowButtonBar.Background = SystemColors.ControlBrush;
            }            
        }

        private void keyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.F1)
            {
                // F1 shows web help for the help topic currently set.
                WebHelpManager.WebHelp.DisplayWebHelp();
            }
        }

        #region IHelp Members

        public int HelpTopicID
        {
            get { return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.VRASharedOptions); }
        }

        #endregion
    }
}
