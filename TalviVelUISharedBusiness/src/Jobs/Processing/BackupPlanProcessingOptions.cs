using System;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Processing
{
    /// <summary>
    /// Processing options of a backup plan, which never uses quick file scanning.
    /// </summary>
    [Serializable]
    public class BackupPlanProcessingOptions : ProcessingOptions
    {
        internal BackupPlanProcessingOptions(AbstractConfiguration configuration, ReadOnlyCollection<CompressionLevel> allowedCompressionLevels, RetentionList allowedRetentions)
            : base(configuration, allowedCompressionLevels, allowedRetentions)
        {
            this.EnableQuickFileScanning = false;
        }

        internal BackupPlanProcessingOptions(SOAP.JobProcessing jobProcessing, ReadOnlyCollection<CompressionLevel> allowedCompressionLevels, RetentionList allowedRetentions)
            : base(jobProcessing, allowedCompressionLevels, allowedRetentions)
        {
            this.EnableQuickFileScanning = false;
        }
    }
}
