/*
 * Contract for a panel that collects step messages singly or in batches.
 */
namespace TalviVel.UI.Shared.WizardFramework.UI.Sections
{
    public interface IWizardFailureboard
    {
        void AddMessage(WizardStepMessage message);

        void AddMessages(WizardStepMessageCollection messages);
    }
}
