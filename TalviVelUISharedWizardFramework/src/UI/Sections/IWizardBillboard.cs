/*
 * Contract for the area that shows wizard pages. It navigates to a page, steps back and forward,
 * reports whether it can step back, and exposes page definitions as an observable collection.
 */
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;

namespace TalviVel.UI.Shared.WizardFramework.UI.Sections
{
    public interface IWizardBillboard
    {  
        void Navigate(IWizardPage wizardPage);

        void GoBack();

        void GoForward();

        bool CanGoBack { get; }

        ObservableCollection<WizardPageDefinition> PageDefinitions { get; }
    }
}
