namespace TalviVel.Shared.Constants
{
    public enum vCenterVSSSyncType
    {
        Undefined,
        ConCrash,
        CopyOnly,
        LogTruncate,
        VSS_SYNC_NONE
    }
}
