/*
 * Pairs one ActionCommand with whether its control is enabled and visible. All three values are
 * fixed at construction. IWizardPage.GetNavigationState returns lists of these, and
 * IWizardActionBar takes them singly or as a list.
 */
using TalviVel.UI.Shared.WizardFramework.UI.Sections;

namespace TalviVel.UI.Shared.WizardFramework.Components
{
    public class NavigationInfo
    {
        private ActionCommand actionCommand;
        private bool enabled;
        private bool visible;

        /// <summary>
        /// No check is made here, so any command can be paired with any combination of the two
        /// flags.
        /// </summary>
        public NavigationInfo(ActionCommand actionCommand, bool enabled, bool visible)
        {
            this.actionCommand = actionCommand;
            this.enabled = enabled;
            this.visible = visible;
        }

        public ActionCommand ActionCommand
        {
            get
            {
                return actionCommand;
            }
        }

        public bool Enabled
        {
            get
            {
                return enabled;
            }
        }

        public bool Visible
        {
            get
            {
                return visible;
            }
        }
    }
}
