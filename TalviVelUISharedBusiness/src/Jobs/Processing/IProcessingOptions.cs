using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Vaults;
using System;

namespace TalviVel.UI.Shared.Business.Jobs.Processing
{
    /// <summary>
    /// Processing options for a job; ToSoapObject builds the SOAP JobProcessing.
    /// </summary>
    public interface IProcessingOptions
    {
        Deferring Deferring { get; }

        /// <summary>
        /// Enables Quick File Scanning by using the file system change journal
        /// </summary>
        bool EnableQuickFileScanning { get; }

        /// <summary>
        /// CompressionLevel should be one of these levels.
        /// </summary>
        ICollection<CompressionLevel> AllowedCompressionLevels { get; }

        /// <summary>
        /// The currently applied compression level.
        /// </summary>
        CompressionLevel CompressionLevel { get; set; }

        /// <summary>
        /// RetentionName and RetentionPolicyId point at one of these retentions.
        /// </summary>
        IEnumerable<Retention> AllowedRetentions { get; }
        string RetentionName { get; set; }
        Guid RetentionPolicyId { get; set; }
        JobProcessing ToSoapObject();
        VaultReference VaultReference { get; set; }
    }
}
