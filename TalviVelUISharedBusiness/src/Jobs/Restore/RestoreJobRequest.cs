/*
 * Pairs a job id with restore options and converts them into a SOAP jobRestoreEntry.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Jobs.Encryption;
using TalviVel.UI.Shared.Business.Jobs.Log;

namespace TalviVel.UI.Shared.Business.Jobs.Restore {
    public class RestoreJobRequest {
        public string JobId { get; set; }
        public AbstractRestoreOptions RestoreOptions { get; set; }

        /// <summary>
        /// RestoreOptions must be set before calling. The log settings carry only the log-to-file
        /// flag and the detail level.
        /// </summary>
        internal virtual jobRestoreEntry ToSoapObject() {
            var jobRestoreEntry = new jobRestoreEntry{jobId = JobId,
                logSettings = new JobLogSettings{createLog = this.RestoreOptions.LogToFile, level = this.RestoreOptions.LogDetailLevel.OriginalValue },
                options = this.RestoreOptions.ToSoapObject() };
            return jobRestoreEntry;
        }
    }
}
