using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    internal partial class SystemStateNodeFactory
    {
        /// <summary>
        /// The node type follows from the data source, so only the data source is used.
        /// </summary>
        public INode Create(DataSourceType dataSourceType, NodeType nodeType)
        {
            return this.Create(dataSourceType);
        }

        /// <summary>
        /// Advances the request to the next page; the More node carries it.
        /// </summary>
        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            browseRequest.IncrementPageNumber();
            return new More(this.parentId + position.separator, this.agent, null, browseRequest);
        }
    }
}
