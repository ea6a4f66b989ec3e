namespace TalviVel.Shared.Constants
{
    public enum RVMRMigrationOpParameters
    {
        DataStoreSubPath,
        MigrationDataStorePath
    }
}
