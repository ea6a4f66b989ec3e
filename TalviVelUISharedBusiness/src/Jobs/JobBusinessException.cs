using System;
using TalviVel.UI.Shared.Business.Common;


namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Job business exception.
    /// </summary>
    public class JobBusinessException : BusinessException<JobBusinessException.ReasonType>
    {
        /// <summary>
        /// Reason types.
        /// </summary>
        public enum ReasonType
        {
            /// <summary>
            /// Reasons a job operation can fail; each is passed to the base exception with an
            /// optional message.
            /// </summary>
            SaveJobFailed,
            NameMissing,
            NameIsSystemReserved,
            SignatureMissing,
            SignatureMismatch,
            VaultReferenceMissing,
            JobDoesNotExist,
            DownLoadCatalogFailed,
            LoadProcessProgressFailed,
            JobTypeNotSupported,
            CredentialsMissing,
            SystemStateAndBmrCannotBeUsedTogether,
            JobAlreadyExists,
            CannotRegisterJobToTheVault,
            CannotConnectToVault,
            NoAvailableRetentions,
            SystemStateMustBeIncludedWhenSystemFilesAreIncluded,
            JobScheduleDoesNotExist,
            JobScheduleValidationFailed,
            MissedJobSettingDoesNotExist,
            UncJobCannotSpanMultipleServers,
            LoadJobFailed,
            CannotDeferWhenUsingAlternateBackupLocation,
            BackupSelectionItemsFromMultipleSQLInstances,
            CredentialsNotRequired,
            VaultRegistrationDoesNotExist,

            /// <summary>
            /// Need to check the job deletion status to ensure that we can only
            /// delete a job when the DeletionStatus of the job is false.
            /// </summary>
            CannotDeleteJobScheduledForDeletion,
            AgentDoesNotSupportOracleArchiveLogDeletion,
            AgentOrVaultDoesNotHaveFeatureToSupportJobWithIntraDailySchedule
        }

        private string message;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="reasonType">Reason type.</param>
        /// <param name="message">Inner message.</param>
        /// <param name="innerException">Inner exception.</param>
        public JobBusinessException(ReasonType reasonType, string message, Exception innerException)
            : base(reasonType, innerException)
        {
            // The message may be null; it is the only format argument given.
            this.message = message;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="reasonType">Reason type.</param>
        /// <param name="innerException">Inner exception.</param>
        public JobBusinessException(ReasonType reasonType, Exception innerException)
            : this(reasonType, null, innerException)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="reasonType">Reason type.</param>
        /// <param name="message">Inner message.</param>
        public JobBusinessException(ReasonType reasonType, string message)
            : this(reasonType, message, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="reasonType">Reason type.</param>
        public JobBusinessException(ReasonType reasonType)
            : this(reasonType, null, null)
        {
        }

        /// <inheritdoc />
        protected override object[] GetMessageFormatObjects()
        {
            // Returns a one-item array, even when the message is null.
            return new object[] { this.message };
        }
    }
}
