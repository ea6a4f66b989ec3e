using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// The data source type tells the agent which kind of object to browse.
    /// </summary>
    public interface IObjectBrowseRequest : IBrowseRequest
    {
        /// <summary>The type of end user data source from which to browse objects.</summary>
        DataSourceType DataSourceType { get; }
    }
}
