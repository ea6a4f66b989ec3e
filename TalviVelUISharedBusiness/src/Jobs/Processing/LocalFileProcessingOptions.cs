using System;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Processing
{
    /// <summary>
    /// Processing options of the jobs that back up files (local, NFS and UNC).
    /// </summary>
    [Serializable]
    public class LocalFileProcessingOptions : ProcessingOptions
    {
        internal LocalFileProcessingOptions(AbstractConfiguration configuration, ReadOnlyCollection<CompressionLevel> allowedCompressionLevels, RetentionList allowedRetentions)
            : base(configuration, allowedCompressionLevels, allowedRetentions)
        {
        }

        internal LocalFileProcessingOptions(SOAP.JobProcessing jobProcessing, ReadOnlyCollection<CompressionLevel> allowedCompressionLevels, RetentionList allowedRetentions)
            : base(jobProcessing, allowedCompressionLevels, allowedRetentions)
        {
        }
    }
}
