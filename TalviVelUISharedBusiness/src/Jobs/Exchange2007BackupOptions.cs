using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Backup options of an Exchange VSS job; the request gets one MSExchangeVss source.
    /// </summary>
    public class Exchange2007BackupOptions : BackupOptions
    {
        internal Exchange2007BackupOptions(JobProcessing jobProcessing, string fileSystemSeparator)
            : base(jobProcessing, fileSystemSeparator)
        {
        }

        internal override void AddToSoapObject(TalviVel.Shared.AgentAPI.SOAP.BackupOptions backupOptions)
        {
            if (backupOptions.sources == null)
            {
                backupOptions.sources = new[] { new JobSource(DataSourceType.MSExchangeVss) };
            }
        }
    }
}
