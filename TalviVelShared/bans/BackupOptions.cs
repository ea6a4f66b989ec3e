namespace bans
{
    using System;

    [Serializable]
    public class BackupOptions
    {
        public JobProcessing processing;
        public JobSource[] sources;
    }

    [Serializable]
    public class JobProcessing
    {
        public string retentionId;
    }

    [Serializable]
    public class JobSource
    {
        public string BackupType;
        public bool IncludeTransactionLogs;
        public bool ValidateExchangeDB;
        public bool VolumeImage_SQLTruncateLog;
    }

    [Serializable]
    public class ScheduleEntry
    {
        public ScheduleOptions options;
    }

    [Serializable]
    public class ScheduleOptions
    {
        public string backupType;
        public string retention;
        public bool IncludeTransactionLogs;
        public bool TruncateSqlLogs;
        public bool ValidateExchangeDB;
    }

    /// <summary>
    /// Vault settings as kept beside the job events; filled from the agent's vault settings.
    /// </summary>
    [Serializable]
    public class VaultSettings
    {
    }
}
