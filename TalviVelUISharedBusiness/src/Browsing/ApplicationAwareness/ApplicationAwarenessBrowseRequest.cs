using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.ApplicationAwareness
{
    /// <summary>
    /// Represents a request to browse the agent side application-aware objects.
    /// </summary>
    class ApplicationAwarenessBrowseRequest : AbstractObjectBrowseRequest
    {
        public ApplicationAwarenessBrowseRequest(string startLocation, uint pageSize)
            : base(startLocation, pageSize)
        {
        }

        public override DataSourceType DataSourceType
        {
            get { return DataSourceType.ApplicationAwareness; }
        }
    }
}
