/*
 * NFS restore options: the selection is built for the NFS data source and sent as one job source
 * using the base grouping, not the file and system state split.
 */
using System.Collections.Generic;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    [System.Serializable]
    public class NFSRestoreOptions : LocalFileRestoreOptions
    {
        internal NFSRestoreOptions()
        {
            restoreSelectionItems = new RestoreSelectionItemCollection(TalviVel.Shared.Constants.DataSourceType.NFS);
        }
        internal override List<JobSource> ToSoapJobSources()
        {
            return GetBaseSoapJobSources();
        }
    }
}
