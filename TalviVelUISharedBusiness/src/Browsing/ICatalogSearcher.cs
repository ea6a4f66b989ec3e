/*
 * Defines a searchable catalog node. Callers set a start location, patterns, recursion, page
 * number and page size. They then call Search, SearchMore or SearchAll, and read the catalog nodes
 * in Results along with the MoreResults flag.
 */
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public interface ICatalogSearcher : IContainerNode, IExpandableNode, INode
    {
        string StartLocation { get; set; }
        PatternCollection Patterns { get; }
        bool Recursive { get; set; }
        uint PageNumber { get; set; }
        uint PageSize { get; set; }
        void Search();
        void SearchMore();
        void SearchAll();
        IEnumerable<ICatalogNode> Results { get; }
        bool MoreResults { get; }
    }
}
