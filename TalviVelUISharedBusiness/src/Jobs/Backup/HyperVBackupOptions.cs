using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Common;
using Constants = TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Resources;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Backup
{
    /// <summary>
    /// Encapsulates the Hyper-V options and paths
    /// </summary>
    public class HyperVBackupOptions : BackupPlanBackupOptions
    {
        internal HyperVBackupOptions(SOAP.JobProcessing jobProcessing, string fileSystemSeparator) : base(jobProcessing, fileSystemSeparator)
        {
        }

        /// <summary>
        /// Add HyperV to Soap object
        /// </summary>
        /// <param name="backupOptions">SOAP.BackupOptions object to add HyperV to</param>
        internal override void AddToSoapObject(SOAP.BackupOptions backupOptions)
        {
            // Adds one Hyper-V source only when the sources are null; a supplied array is used as
            // is.
            if (backupOptions.sources == null)
            {
                backupOptions.sources = new SOAP.JobSource[1];
                backupOptions.sources[0] = new SOAP.JobSource(Constants.DataSourceType.HyperV);
            }
        }
    }
}
