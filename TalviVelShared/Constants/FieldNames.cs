namespace TalviVel.Shared.Constants
{
    public enum FieldNames
    {
        ActiveDirectorySysVolAlternateLocation,
        ActiveDirectorySysVolQuorumOnly,
        ActiveDirectorySysVolType,
        ActiveDirectoryType,
        CHECKPOINT_RESTART,
        HostnameOrIP,
        IgnoreSecurity,
        JobId,
        ONLY_ACTIVE_INSTANCE,
        ORACLEINSTANCENAME,
        ProcessArchiveBit,
        RETRY_IGNORE,
        RestoreSystemFiles,
        Transaction,
        TruncateExchangeLog,
        backupType,
        includeTransactionLogs,
        suppressarchivebit,
        systemvolumesonly
    }
}
