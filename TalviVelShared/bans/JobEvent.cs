namespace bans
{
    using System;
    using TalviVel.Shared.AgentAPI.SOAP;

    /// <summary>
    /// A job event as the agent reports it.
    /// </summary>
    [Serializable]
    public class JobEvent
    {
        public string eventGuid;
        public string agentId;
        public string jobId;
        public string jobType;
        public string jobTrigger;
        public string eventJobStatus;
        public string operationType;
        public string logFile;
        public string VMId;
        public Timestamp DateTime;
        public Timestamp MissedSinceTime;
        public ScheduleEntry ScheduleEntry;
        public BackupOptions[] backup;
        public uint safesetId;
        public int processId;
        public long errors;
        public long warnings;
        public long originalSize;
        public long deltizedBytesProcessed;
        public long compressedBytesProcessed;
        public long approximateBytesDeferred;
        public RansomwareStatus RansomwareStatusAttribute;
        public string BackupVerificationReasonCode;
        public string BackupObjectId;
        public string BackupObjectName;
        public string ScreenShot;
    }

    /// <summary>
    /// A point in time as text with its offset.
    /// </summary>
    [Serializable]
    public class Timestamp
    {
        public string dateTime;
    }

    [Serializable]
    public class AutoUpgradeEvent
    {
        public string agentId;
        public Timestamp DateTime;
        public string autoEventUpgradeStatus;
    }
}
