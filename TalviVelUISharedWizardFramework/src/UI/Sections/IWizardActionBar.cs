/*
 * Contract for the wizard's action buttons. The bar raises Click with an ActionCommand and
 * optional arguments. It accepts NavigationInfo either one entry at a time or as a full list to
 * update button state.
 */
using System.Collections.Generic;
using TalviVel.UI.Shared.WizardFramework.Components;

namespace TalviVel.UI.Shared.WizardFramework.UI.Sections
{
    public delegate void WizardActionBarClickHandler(object sender, ActionCommand action, params object[] args);

    public enum ActionCommand
    {
        Back,
        Exit,
        Custom,
        Finish,
        Help,
        Next,
        Print,
        Logs
    }

    public interface IWizardActionBar
    {
        event WizardActionBarClickHandler Click;

        void SetEnabledState(NavigationInfo navigationState);

        void SetNavigationState(List<NavigationInfo> navigationStates);
    }
}
