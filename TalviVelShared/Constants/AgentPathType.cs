namespace TalviVel.Shared.Constants
{
    public enum AgentPathType
    {
        JOB_LOG,
        LOG
    }
}
