namespace TalviVel.UI.Shared.Business.Jobs.Include
{
    /// <summary>
    /// Internal, and kept apart from the public DataSourceType in TalviVel.Shared.Constants.
    /// </summary>
    internal enum DataSourceType
    {
        LOCAL_FILE = 0,
        SYSTEM_STATE = 1,
        BMR = 2,
        VOLUMEIMAGE = 3,
        APPLICATIONAWARENESS = 4,
        BACKUP_ENTIRE_MACHINE = 5
    }
}
