using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Common;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;
using Constants = TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.UI.Shared.Business.Jobs.Backup
{
    /// <summary>
    /// Backup Options for SQL2008 database
    /// </summary>
    public class VDABackupOptions : BackupPlanBackupOptions
    {
        internal VDABackupOptions(SOAP.JobProcessing jobProcessing, string fileSystemSeparator) : base(jobProcessing, fileSystemSeparator)
        {
        }

        /// <summary>
        /// Add SQL2008 to Soap object
        /// </summary>
        /// <param name="backupOptions">SOAP.BackupOptions object to add sql2008 to</param>
        internal override void AddToSoapObject(SOAP.BackupOptions backupOptions)
        {
            // A source is created only when none exists; existing sources are left untouched,
            // including their type.
            if (backupOptions.sources == null)
            {
                backupOptions.sources = new SOAP.JobSource[1];
                // A single VDA source is created with no parameters.
                backupOptions.sources[0] = new SOAP.JobSource(Constants.DataSourceType.VDA);
            }
        }
    }
}
