namespace TalviVel.Shared.Constants
{
    public enum RVMRMigrationOperationType
    {
        Cancel,
        Migrate
    }
}
