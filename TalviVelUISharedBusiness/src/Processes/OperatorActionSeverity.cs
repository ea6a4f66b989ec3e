/*
 * Operator action severities, -1 to 4. An unset value is NONE (0), not UNDEFINED.
 */
namespace TalviVel.UI.Shared.Business.Processes
{
    public enum OperatorActionSeverity
    {
        UNDEFINED = -1,
        NONE = 0,
        QUESTION = 1,
        INFORMATION = 2,
        WARNING = 3,
        ERROR = 4
    }
}
