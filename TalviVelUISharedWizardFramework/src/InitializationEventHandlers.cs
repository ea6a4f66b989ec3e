/*
 * Declares initialization callback shapes for a bare signal, a batch of step messages, and a
 * progress value with text, plus three message severities.
 */
namespace TalviVel.UI.Shared.WizardFramework
{
    public delegate void InitializationEventHandler();
    public delegate void InitializationMessageEventHandler(WizardStepMessageCollection messages);
    public delegate void InitializationProgressEventHandler(int progress, string message);
    
    public enum WizardStepMessageType
    {
        Error,
        Information,
        Warning
    }
}
