using System;
using System.Collections.Generic;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects.Appliance
{
    /// <summary>
    /// The safesets an appliance holds, per vault computer and task, with their replication state.
    /// </summary>
    public class SafesetReplicationStatus
    {
        public Guid ApplianceId { get; set; }

        public List<Computer> Computers { get; set; }
    }

    public class Computer
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public List<Task> Tasks { get; set; }
    }

    public class Task
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public List<Safeset> Safesets { get; set; }
    }

    public class Safeset
    {
        public uint ArchiveDaysRetention { get; set; }

        public DateTime BackupTime { get; set; }

        public long DeltaCompressedBytes { get; set; }

        public string FileName { get; set; }

        public bool IsActive { get; set; }

        public bool IsEmbeddedOptimizedIndex { get; set; }

        public bool IsEncrypted { get; set; }

        public bool IsOnline { get; set; }

        public bool IsReplicated { get; set; }

        public long OnlineDaysRetention { get; set; }

        public long OnlineSafesetsRetention { get; set; }

        public long OriginalBytes { get; set; }

        public long ParentSafesetNumber { get; set; }

        public long Peripheral { get; set; }

        public long RetentionGroup { get; set; }

        public long SafesetNumber { get; set; }

        public long SerialNumber { get; set; }

        public long StorageBytes { get; set; }

        public long TotalCompressedBytes { get; set; }

        public ReplicationStatus ReplicationStatus { get; set; }
    }
}
