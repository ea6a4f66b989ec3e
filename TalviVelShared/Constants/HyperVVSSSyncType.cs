namespace TalviVel.Shared.Constants
{
    public enum HyperVVSSSyncType
    {
        Undefined,
        ConCrash,
        CopyOnly,
        LogTruncate
    }
}
