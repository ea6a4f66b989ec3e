namespace TalviVel.Shared.Constants
{
    public enum JobTriggerType
    {
        Undefined,
        AdHoc,
        JOB_TRIGGER_EVENT_SCHEDULE,
        Scheduled
    }
}
