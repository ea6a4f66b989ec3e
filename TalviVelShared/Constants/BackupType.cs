namespace TalviVel.Shared.Constants
{
    public enum BackupType
    {
        Undefined,
        Full,
        Incremental,
        MoveVerified,
        RFU_FULL,
        Transaction_Log
    }
}
