namespace TalviVel.Shared.Constants
{
    public enum JobOperationTypes
    {
        Backup,
        InstantRestore,
        Restore,
        RvmrRestore,
        Share,
        Synch,
        VolumeImageSqlRestore
    }
}
