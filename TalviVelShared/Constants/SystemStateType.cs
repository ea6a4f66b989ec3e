namespace TalviVel.Shared.Constants
{
    public enum SystemStateType
    {
        ACTIVE_DIRECTORY,
        BOOT_FILES,
        CERTIFICATE,
        CLUSTER,
        COM_PLUS,
        GhostDrives,
        IIS_METABASE,
        PERFORMANCE_COUNTERS,
        REGISTRY,
        SYSTEM_FILES,
        SYSTEM_VOLUME,
        SystemVolumeOnly
    }
}
