using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore.Exchange
{
    /// <summary>
    /// Restore of Exchange 2010 databases; the options are those of Exchange 2007 on the
    /// MSExchangeVss2010 data source.
    /// </summary>
    [Serializable]
    public class Exchange2010RestoreOptions : Exchange2007RestoreOptions
    {
        public Exchange2010RestoreOptions()
            : base(DataSourceType.MSExchangeVss2010)
        {
        }
    }
}
