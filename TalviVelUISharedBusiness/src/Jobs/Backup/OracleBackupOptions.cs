using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Common;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;
using Constants = TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.UI.Shared.Business.Jobs.Backup
{
    /// <summary>
    /// Backup options for oracle
    /// </summary>
    public class OracleBackupOptions : BackupOptions
    {
        internal OracleBackupOptions(SOAP.JobProcessing jobProcessing, string fileSystemSeparator) : base(jobProcessing, fileSystemSeparator)
        {
        }

        /// <summary>
        /// Add OracleOptions to Soap object
        /// </summary>
        /// <param name="backupOptions">SOAP.BackupOptions object to add Oracle to</param>
        internal override void AddToSoapObject(SOAP.BackupOptions backupOptions)
        {
        }
    }
}
