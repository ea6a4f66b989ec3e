/*
 * Marks an object browse as targeting the Exchange 2010 data source; the start location and page
 * size go to the shared base request.
 */
using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    [Serializable]
    internal class Exchange2010BrowseRequest : AbstractObjectBrowseRequest
    {
        public Exchange2010BrowseRequest(string startLocation, uint pageSize)
            : base(startLocation, pageSize)
        { }

        public override DataSourceType DataSourceType
        {
            get { return DataSourceType.WindowsExchange2010DataSource; }
        }
    }
}
