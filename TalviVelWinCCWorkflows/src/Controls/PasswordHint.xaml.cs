/*
 * Modal-style window that shows a password hint string with a Close button. The constructor loads
 * the XAML, applies the title, style and icon, fills in the hint and puts focus on Close. On
 * Windows major version 6 and later the header is restyled; on older versions the XAML defaults
 * stay. HelpTopicID supplies the context help ID through IHelp.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.WizardFramework.UI.Windows;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;

namespace TalviVel.WinCC.Workflows.Controls
{
    public partial class PasswordHint : Window, IHelp
    {
        /// <summary>
        /// Major version below 6 counts as the classic theme; this is read once, when the window is
        /// created.
        /// </summary>
        private bool runningClassicWindowsOS = System.Environment.OSVersion.Version.Major < 6;

        public PasswordHint(String passwordHint)
        {
            InitializeComponent();
            ApplyTitleAndStyle();

            textblockPasswordHint.Text = passwordHint;
            buttonClose.Content = ButtonText.btn_Close;

            // Close gets keyboard focus at once, so the keyboard works on the button without a
            // mouse click.
            buttonClose.Focus();
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public void ApplyTitleAndStyle()
        {
            this.Title = Messages.PasswordHintTitle;

            BrushConverter converter = new BrushConverter();
            Brush brush = (Brush)converter.ConvertFrom("#003399");

            // On the classic theme the header keeps its XAML colour and size, and the button bar
            // keeps its XAML background.
            if (!runningClassicWindowsOS)
            {
                this.LabelPasswordHintHeader.Foreground = brush;
                this.LabelPasswordHintHeader.FontSize = 14;
                this.windowButtonBar.Background = SystemColors.ControlBrush;
            }

            this.SetHeaderIcon();
        }

        public void SetHeaderIcon()
        {
            // Converts the system Information icon's handle into a WPF BitmapSource;
            // Int32Rect.Empty takes the whole icon.
            BitmapSource icon = Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Information.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            this.PasswordHintIcon.Source = icon;
            this.PasswordHintIcon.Width = 32;
            this.PasswordHintIcon.Height = 32;
        }

        public int HelpTopicID
        {
            get
            {
                // The help ID is derived from a resource entry rather than a fixed number.
                return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.PasswordHint);
            }
        }
    }
}
