using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    /// <summary>
    /// An IObjectBrowseRequest for Exchange 2007 servers.
    /// </summary>
    [Serializable]
    internal class Exchange2007BrowseRequest : AbstractObjectBrowseRequest
    {
        public Exchange2007BrowseRequest(string startLocation, uint pageSize)
            : base(startLocation, pageSize)
        {
        }

        /// <summary>
        /// Specifies the Exchange data source type.
        /// </summary>
        public override DataSourceType DataSourceType
        {
            // Uses the ExchangeTalviVel data source type rather than a version-specific one.
            get { return DataSourceType.ExchangeTalviVel; }
        }
    }
}
