namespace TalviVel.Shared.Constants
{
    public enum vSphereRVMRMigrationOpParameters
    {
        DATASTORE_UUID
    }
}
