namespace TalviVel.Shared.Constants
{
    public enum LogFilterType
    {
        None,
        Errors,
        ErrorsAndWarnings
    }
}
