using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Common;
using Constants = TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Backup options of an Exchange 2003 job: the backup type and whether the transaction logs
    /// are deleted afterwards, sent as parameters of the MSExchangeDSA source.
    /// </summary>
    public class Exchange2003BackupOptions : BackupOptions
    {
        private readonly Constants.BackupType backupType;

        internal Exchange2003BackupOptions(JobProcessing jobProcessing, Constants.BackupType backupType, string fileSystemSeparator)
            : base(jobProcessing, fileSystemSeparator)
        {
            this.backupType = backupType;
        }

        public bool DeleteTransactionLogs { get; set; }

        internal override void AddToSoapObject(TalviVel.Shared.AgentAPI.SOAP.BackupOptions backupOptions)
        {
            if (backupOptions.sources == null)
            {
                backupOptions.sources = new[] { new JobSource(Constants.DataSourceType.MSExchangeDSA) };
            }

            JobSource jobSource = backupOptions.sources[0];
            jobSource.parameters = SoapHelper.SetParameter(jobSource.parameters, Constants.FieldNames.backupType, this.backupType.ToString());
            jobSource.parameters = SoapHelper.SetParameter(jobSource.parameters, Constants.FieldNames.TruncateExchangeLog, this.DeleteTransactionLogs.ToString().ToLowerInvariant());
        }
    }
}
