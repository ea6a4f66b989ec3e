/*
 * Contract for the step list: it receives the pages, then an index marking the current step.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;

namespace TalviVel.UI.Shared.WizardFramework.UI.Sections
{
    public interface IWizardStoryboard
    {
        void SetSteps(List<IWizardPage> pages);

        void SetCurrentStep(int currentIndex);
    }    
}
