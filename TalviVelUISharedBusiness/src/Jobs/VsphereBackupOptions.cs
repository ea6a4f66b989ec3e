using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Backup options of a vSphere job; the request gets one VSphere source.
    /// </summary>
    public class VsphereBackupOptions : BackupOptions
    {
        internal VsphereBackupOptions(JobProcessing jobProcessing, string fileSystemSeparator)
            : base(jobProcessing, fileSystemSeparator)
        {
        }

        internal override void AddToSoapObject(TalviVel.Shared.AgentAPI.SOAP.BackupOptions backupOptions)
        {
            if (backupOptions.sources == null)
            {
                backupOptions.sources = new[] { new JobSource(DataSourceType.VSphere) };
            }
        }
    }
}
