/*
 * Copies the fields of one SOAP restore result into read-only properties.
 */
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Restore {
    public class RestoreJobResult {
        public uint SafesetId { get; internal set; }
        public string JobId { get; internal set; }
        public int ProcessId { get; internal set; }
        public int Status { get; internal set; }

        public RestoreJobResult(jobRestoreResult bamsResult) {
            this.SafesetId = bamsResult.safesetId;
            this.JobId = bamsResult.jobId;
            // Falls back to 0 when the SOAP result says no process id was supplied.
            this.ProcessId = bamsResult.processIdSpecified ? bamsResult.processId : 0;
            this.Status = bamsResult.result.status;
        }
    }
}
