/*
 * Exchange 2007 backup options that relabel the first SOAP source as an Exchange 2010 VSS source.
 */
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Options of executing a Exchange2010 job.
    /// </summary>
    public class Exchange2010BackupOptions : Exchange2007BackupOptions
    {
        internal Exchange2010BackupOptions(JobProcessing jobProcessing, string fileSystemSeparator)
            : base(jobProcessing, fileSystemSeparator)
        {
        }

        internal override void AddToSoapObject(TalviVel.Shared.AgentAPI.SOAP.BackupOptions backupOptions)
        {
            base.AddToSoapObject(backupOptions);
            // Runs after the base call, which must have put at least one entry in sources; any
            // later sources keep the data source the base set.
            backupOptions.sources[0].DataSource = DataSourceType.MSExchangeVss2010;
        }
    }
}
