namespace TalviVel.Shared.Constants
{
    public enum SchedulerState
    {
        ACTIVE,
        PAUSED
    }
}
