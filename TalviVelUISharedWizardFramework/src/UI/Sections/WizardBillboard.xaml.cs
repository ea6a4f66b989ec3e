/*
 * Shows the current wizard page inside a Frame and gives the wizard access to that frame's back
 * and forward history. Navigate hands the page object to the frame, which records it in the
 * journal that GoBack, GoForward and CanGoBack read.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;

namespace TalviVel.UI.Shared.WizardFramework.UI.Sections
{
    /// <summary>
    /// Interaction logic for Billboard.xaml
    /// </summary>
    public partial class WizardBillboard : UserControl, IWizardBillboard
    {
        public WizardBillboard()
        {
            this.InitializeComponent();
        }

        #region IWizardBillboard Members

        public void Navigate(IWizardPage wizardPage)
        {
            this.stepFrame.Navigate(wizardPage);
        }

        public void GoBack()
        {
            // Checking CanGoBack first turns a back request on the first page into a no-op instead
            // of an exception from the navigation service.
            if (this.stepFrame.NavigationService.CanGoBack)
            {
                this.stepFrame.NavigationService.GoBack();
            }
        }

        public void GoForward()
        {
            this.stepFrame.NavigationService.GoForward();
        }

        public bool CanGoBack
        {
            get
            {
                return this.stepFrame.NavigationService.CanGoBack;
            }
        }

        public ObservableCollection<WizardPageDefinition> PageDefinitions
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        #endregion
    }
}
