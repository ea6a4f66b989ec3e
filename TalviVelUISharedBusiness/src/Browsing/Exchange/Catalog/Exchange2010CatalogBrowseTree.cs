using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog
{
    /// <summary>
    /// Catalog tree for 2010 restore browsing: servers and their databases, browsed as for 2007.
    /// </summary>
    internal class Exchange2010CatalogBrowseTree : Exchange2007CatalogBrowseTree
    {
        internal Exchange2010CatalogBrowseTree(IAgentInternal agent, JobReference jobReference, IEnumerable<uint> safesetIds)
            : base(agent, jobReference, safesetIds)
        {
        }
    }
}
