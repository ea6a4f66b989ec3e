/*
 * Builds catalog nodes from SOAP safeset entries using a path separator. It also builds expandable
 * "more" nodes at a browse position for paging.
 */
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public interface ICatalogNodeFactory
    {
        ICatalogNode Create(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry);

        IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position);
    }
}
