/*
 * Builds a verification-type job event from an agent bans.JobEvent. The constructor parses the
 * status into BackupVerificationStatus and requires a parsable event time. For non-batch events it
 * also reads the reason code, the backup object id and name, and the screenshot. Batch events
 * leave those properties at their defaults.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using System;

    using TalviVel.Shared.Constants;
    using TalviVel.UI.Shared.Logging;

    /// <summary>
    /// Job Event of the type Verification as informed by the agent.
    /// </summary>
    /// <remarks>DTO are not expected to have behaviour however to ensure integrity of construction, accessors for properties with backing fields are decorated with internal constructor</remarks>
    public class JobVerificationEventDto
    {
        #region Public Properties

        public Guid JobEventId { get; private set; }

        public BackupVerificationStatus EventType { get; private set; }

        public BackupVerificationReasonCode BackupVerificationReasonCode { get; set; }

        public DateTimeOffset EventTime { get; set; }

        public Guid BackupOjectId { get; set; }

        public string BackupOjectName { get; set; }

        public string ScreenShot { get; set; }

        #endregion
                

        /// <summary>
        /// True only for the started, failed and passed batch statuses. The constructor reads it,
        /// so EventType must already be set.
        /// </summary>
        public bool IsBatchEvent => this.EventType == BackupVerificationStatus.BATCH_VERIFICATION_STARTED || this.EventType == BackupVerificationStatus.BATCH_VERIFICATION_FAILED || this.EventType == BackupVerificationStatus.BATCH_VERIFICATION_PASSED;

        internal JobVerificationEventDto(
            bans.JobEvent jobEvent)
        {
            if (jobEvent == null)
            {
                throw new ArgumentNullException(nameof(jobEvent));
            }

            this.JobEventId = new Guid(jobEvent.eventGuid);
            BackupVerificationStatus eventType;
            // The result of TryParse is ignored. An unrecognized status leaves EventType as the
            // enum's zero value, without an error.
            Enum.TryParse(jobEvent.eventJobStatus, out eventType);
            this.EventType = eventType;

            DateTimeOffset eventTime;
            // The time is parsed with the current culture. Text that cannot be parsed throws
            // ArgumentException naming DateTime.
            if (DateTimeOffset.TryParse(jobEvent.DateTime.dateTime, out eventTime))
            {
                this.EventTime = eventTime;
            }
            else
            {
                var errorMessage = $"Invalid DateTime in JobEvent : Event with Id: {this.JobEventId} at time: {jobEvent.DateTime.dateTime}";
                throw new ArgumentException(errorMessage, nameof(jobEvent.DateTime));
            }

            if (!IsBatchEvent)
            {
                BackupVerificationReasonCode backupVerificationReasonCode;
                // The reason code goes through its name. A name not found in
                // BackupVerificationReasonCode yields the zero value, without an error.
                Enum.TryParse(jobEvent.BackupVerificationReasonCode.ToString(), out backupVerificationReasonCode);
                this.BackupVerificationReasonCode = backupVerificationReasonCode;

                Guid backupObjectId;
                // A non-batch event must carry a BackupObjectId that parses as a Guid, or
                // construction fails with ArgumentException.
                if (Guid.TryParse(jobEvent.BackupObjectId, out backupObjectId))
                {
                    this.BackupOjectId = backupObjectId;
                }
                else
                {
                    var errorMessage = $"Invalid BackupObjectId in JobEvent : Event with Id: {this.JobEventId} at backupObjectId: {jobEvent.BackupObjectId}";
                    throw new ArgumentException(errorMessage, nameof(jobEvent.BackupObjectId));
                }

                this.BackupOjectName = jobEvent.BackupObjectName;
                this.ScreenShot = jobEvent.ScreenShot;
            }
        }
    }
}
