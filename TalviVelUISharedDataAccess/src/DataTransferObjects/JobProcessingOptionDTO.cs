/*
 * Holds a job's processing options and maps them onto the agent API's JobProcessing SOAP object.
 * Retention is copied only when a retention settings object is attached. LastUpdatedOn stays on
 * the DTO and is never sent.
 */
using System;
using TalviVel.UI.Shared.DataAccess.Helpers;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class JobProcessingOptionDto
    {
        public bool BackupOpenFiles { get; set; }
        public string CompressionLevel { get; set; }
        public bool CreateLocalCatalog { get; set; }
        public short DeferAfter { get; set; }
        public int DeltaBlockSize { get; set; }
        public bool DeltaProcessing { get; set; }
        public string Destination { get; set; }
        public bool DisablePreScan { get; set; }
        public string NameEncoding { get; set; }
        public bool QuickFileScan { get; set; }
        public AgentRetentionSettingsDto RetentionSettings { get; set; }
        public DateTime LastUpdatedOn { get; set; }

        public JobProcessingOptionDto()
        {
        }

        /// <summary>
        /// Each scalar option is copied directly to the SOAP field of matching meaning.
        /// DisablePreScan, for example, goes to disablePrescan. Nothing is validated or converted.
        /// </summary>
        public JobProcessing ToJobProcessingOptionSoapObject()
        {
            var jobProcessing = new JobProcessing
            {
                backupOpenFiles = BackupOpenFiles,
                compressionLevel = CompressionLevel,
                createLocalCatalog = CreateLocalCatalog,
                deferAfter = DeferAfter,
                deltaBlockSize = DeltaBlockSize,
                deltaProcessing = DeltaProcessing,
                destination = Destination,
                disablePrescan = DisablePreScan,
                nameEncoding = NameEncoding,
                quickFileScan = QuickFileScan
            };

            // The retention settings' name goes into retentionId, and its policyId into
            // RetentionPolicyId. When RetentionSettings is null, both SOAP fields keep whatever
            // JobProcessing's constructor gives them.
            if (RetentionSettings != null)
            {
                jobProcessing.retentionId = RetentionSettings.name;
                jobProcessing.RetentionPolicyId = RetentionSettings.policyId;
            }

            return jobProcessing;
        }
    }
}
