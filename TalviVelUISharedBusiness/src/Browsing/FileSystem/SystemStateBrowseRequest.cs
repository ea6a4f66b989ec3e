/*
 * Browse request tagged with the SystemState data source; SystemStateBrowseTree always sends it
 * with an empty start location.
 */
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    internal class SystemStateBrowseRequest : AbstractObjectBrowseRequest
    {
        public SystemStateBrowseRequest(string startLocation, uint pageSize)
            : base(startLocation, pageSize)
        {
        }

        public override DataSourceType DataSourceType => DataSourceType.SystemState;
    }
}
