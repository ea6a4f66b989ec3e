using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Resources;
using Constants = TalviVel.Shared.Constants;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Backup
{
    /// <summary>
    /// Encapsulates backup options
    /// </summary>
    /// <remarks>Backup options include source paths, exclusions, processing, postbackup options, and the system state.</remarks>
    public class BackupPlanBackupOptions : BackupOptions
    {
        internal BackupPlanBackupOptions(SOAP.JobProcessing jobProcessing, string fileSystemSeparator) : base(jobProcessing, fileSystemSeparator)
        {
            // Backup plan jobs always run without quick file scanning, whatever the SOAP
            // processing held.
            this.EnableQuickFileScanning = false;
        }

        /// <summary>
        /// Returns an instance of the SOAP BackupOptions class, which is used when a backup needs to be performed
        /// </summary>
        /// <returns>SOAP.BackupOptions object containing Postbackup Options</returns>
        internal override SOAP.BackupOptions ToSoapObject()
        {
            SOAP.BackupOptions soapObject = base.ToSoapObject();
            // Forced off again on output, so that a value set through the protected setter cannot
            // reach the agent.
            soapObject.processing.quickFileScan = false;
            return soapObject;
        }
    }
}
