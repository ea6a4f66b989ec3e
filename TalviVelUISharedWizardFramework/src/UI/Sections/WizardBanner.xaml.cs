/*
 * Shows the wizard's title and description texts and reports a double-click on the logo as a
 * banner Click event with LogoClicked. The title and description setters write straight into the
 * named text elements, while SetProductName only stores its text in a field.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace TalviVel.UI.Shared.WizardFramework.UI.Sections
{
    /// <summary>
    /// Interaction logic for Banner.xaml
    /// </summary>
    public partial class WizardBanner : UserControl, IWizardBanner
    {
        private string productName;

        public event WizardBannerClickHandler Click;

        public WizardBanner()
        {
            this.InitializeComponent();
        }

        #region IWizardBanner Members

        public void SetProductName(string text)
        {
            this.productName = text;
        }

        public void SetDescription(string text)
        {
            this.txtDescription.Text = text;
        }

        public void SetTitle(string text)
        {
            this.txtTitle.Text = text;
        }

        #endregion

        private void OnLogoDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OnClick(BannerActionCommand.LogoClicked);
        }

        /// <summary>
        /// Raises the Click event
        /// </summary>
        /// <param name="action">the command that was clicked</param>
        private void OnClick(BannerActionCommand action)
        {
            // Subscribers are optional; with none attached, the double-click is ignored.
            if (this.Click != null)
            {
                this.Click(this, action);
            }
        }
    }
}
