/*
 * Exposes a numeric help topic identifier; IWizardPage inherits it.
 */
namespace TalviVel.UI.Shared.WizardFramework.UI.Windows
{
    public interface IHelp
    {
        int HelpTopicID { get; }
    }
}
