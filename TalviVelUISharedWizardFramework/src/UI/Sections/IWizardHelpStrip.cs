/*
 * Contract for the help panel, which is handed a HelpInfo to display.
 */
using System.Windows;

using TalviVel.UI.Shared.WizardFramework.Components;

namespace TalviVel.UI.Shared.WizardFramework.UI.Sections
{
    public interface IWizardHelpStrip
    {
        void Navigate(HelpInfo helpInfo);        
    }
}
