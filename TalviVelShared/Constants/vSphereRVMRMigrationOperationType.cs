namespace TalviVel.Shared.Constants
{
    public enum vSphereRVMRMigrationOperationType
    {
        CANCEL,
        START
    }
}
