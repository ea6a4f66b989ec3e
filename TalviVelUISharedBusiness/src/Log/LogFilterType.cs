/*
 * Log filter levels: None (the default), Errors, or Errors_Warnings.
 */
namespace TalviVel.UI.Shared.Business.Log
{
    public enum LogFilterType
    {
        None,
        Errors,
        Errors_Warnings
    }
}
