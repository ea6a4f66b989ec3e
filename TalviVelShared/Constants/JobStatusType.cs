namespace TalviVel.Shared.Constants
{
    public enum JobStatusType
    {
        UNDEFINED,
        Result
    }
}
