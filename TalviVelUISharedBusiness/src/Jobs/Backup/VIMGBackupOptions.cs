using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Common;
using Constants = TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Resources;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Backup
{
    /// <summary>
    /// Encapsulates VIMG hot-backup options
    /// </summary>
    public class VIMGBackupOptions : BackupOptions
    {
        internal VIMGBackupOptions(SOAP.JobProcessing jobProcessing, string fileSystemSeparator) : base(jobProcessing, fileSystemSeparator)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to truncate VIMG transaction logs during backup
        /// </summary>
        /// <value>Truncate transaction logs</value>
        /// <remarks>Log truncation is not supported with Windows 2008. This option has no effect if the operating
        /// system does not support log truncation.</remarks>
        public bool TruncateLog { get; set; }
        
        /// <summary>
        /// Add VIMG to Soap object
        /// </summary>
        /// <param name="backupOptions">SOAP.BackupOptions object to add VIMG to</param>
        internal override void AddToSoapObject(SOAP.BackupOptions backupOptions)
        {
            // Creates a single VIMG source only when no sources exist yet; otherwise the first
            // existing source is used.
            if (backupOptions.sources == null)
            {
                backupOptions.sources = new SOAP.JobSource[1];
                backupOptions.sources[0] = new SOAP.JobSource(Constants.DataSourceType.VIMG);
            }

            // Only the first source receives the truncate option; any further sources are not
            // changed.
            SOAP.JobSource data = backupOptions.sources[0];

            // Add in the truncate logs option
            data.parameters = SoapHelper.SetParameter(data.parameters, Constants.FieldNames.TruncateExchangeLog, this.TruncateLog.ToString().ToLowerInvariant());
        }
    }
}
