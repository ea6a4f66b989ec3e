using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore.Oracle
{
    /// <summary>
    /// Restore of Oracle databases; the items are collected under the ORACLE data source.
    /// </summary>
    [Serializable]
    public class OracleRestoreOptions : AbstractRestoreOptions
    {
        internal OracleRestoreOptions()
        {
            restoreSelectionItems = new RestoreSelectionItemCollection(DataSourceType.ORACLE);
        }
    }
}
