/*
 * Holds a Hyper-V virtual machine's identity, owning environment, protection and backup status,
 * guest details, vault tasks and job as plain settable properties. There is no validation and no
 * change notification.
 */
namespace TalviVel.UI.Shared.Business.Agents.HyperV
{
    using System;
    using TalviVel.UI.Shared.Business.Jobs;

    [Serializable]
    public class VirtualMachine : BusinessObject
    {
        #region Public Properties

        public Guid Id { get; set; }

        public Guid EnvironmentId { get; set; }

        public string Name { get; set; }

        public VirtualMachineProtectionStatus ProtectionStatus { get; set; }

        public GuestInfo GuestInfo { get; set; }

        public JobStatus BackupStatus { get; set; }

        public VaultTaskInfo[] VaultTaskInfo { get; set; }

        public Guid JobId { get; set; }

        public string JobName { get; set; }

        /// <summary>
        /// Nullable and never set by this class, so it stays null until a caller assigns it.
        /// </summary>
        public DateTimeOffset? ScheduledVaultDeletionTime { get; set; }

        #endregion
    }
}
