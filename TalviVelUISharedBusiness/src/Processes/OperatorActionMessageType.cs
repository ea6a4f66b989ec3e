/*
 * Operator message formats. UNDEFINED is -1, so an unset value is RAW_TEXT (0).
 */
namespace TalviVel.UI.Shared.Business.Processes
{
    public enum OperatorActionMessageType
    {
        UNDEFINED = -1,
        RAW_TEXT = 0,
        XML_MESSAGE = 1
    }
}
