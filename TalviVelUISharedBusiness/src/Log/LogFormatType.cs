/*
 * Log content format: TEXT (0, the default) or XML (1).
 */
namespace TalviVel.UI.Shared.Business.Log
{
    public enum LogFormatType
    {
        TEXT = 0, 
        XML = 1
    }
}
