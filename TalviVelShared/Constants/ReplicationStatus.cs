namespace TalviVel.Shared.Constants
{
    public enum ReplicationStatus
    {
        Undefined
    }
}
