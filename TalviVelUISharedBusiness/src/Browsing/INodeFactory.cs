/*
 * Creates browse nodes in three ways: from a SOAP object entry within a browse request using a
 * path separator, as expandable "more" nodes at a browse position, or from a data source type and
 * a node type.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public interface INodeFactory
    {
        INode Create(IBrowseRequest browseRequest, string separator, ObjectEntryInfo entry);

        IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position);

        INode Create(DataSourceType dataSourceType, NodeType nodeType);
    }
}
