using System;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    /// <summary>
    /// An IObjectBrowseRequest for Exchange 2003 servers.
    /// </summary>
    [Serializable]
    internal class Exchange2003BrowseRequest : AbstractObjectBrowseRequest
    {
        public Exchange2003BrowseRequest(string startLocation, uint pageSize)
            : base(startLocation, pageSize)
        {
        }

        /// <summary>
        /// Specifies a data source type of Exchange 2003.
        /// </summary>
        public override DataSourceType DataSourceType
        {
            // DataSourceType is the only thing that sets this request apart from the base request.
            get { return DataSourceType.Exch2003; }
        }
    }
}
