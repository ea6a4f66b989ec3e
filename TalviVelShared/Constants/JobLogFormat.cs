namespace TalviVel.Shared.Constants
{
    public enum JobLogFormat
    {
        NONE,
        Html
    }
}
