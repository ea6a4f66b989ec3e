using System.Collections.Generic;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// Catalog trees add the safeset id to child lookups, because the same node id can appear in
    /// several catalogs.
    /// </summary>
    public interface ICatalogBrowseTree : IBrowseTree
    {
        /// <summary>The child nodes of the specified node, that reside in the specified catalog.</summary>
        /// <param name="nodeId">The unique identifier of the node whose children to return.</param>
        /// <param name="safesetId">The unique identifier of the catalog from which to get the children nodes.</param>
        IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId);

        /// <summary>The child nodes of the specified node, that reside in the specified catalog.</summary>
        /// <param name="nodeId">The unique identifier of the node whose children to return.</param>
        /// <param name="safesetId">The unique identifier of the catalog from which to get the children nodes.</param>
        /// <param name="pageNumber">The page number to return child nodes for.</param>
        /// <remarks>
        ///     If <paramref name="pageNumber"/> is 0, a <see cref="MoreNode"/> is automatically
        ///     inserted at first, except if this instance's <see cref="IBrowseTree.EnablePaging">EnablePaging</see>
        ///     property is <see langword="false" />.
        /// </remarks>
        IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId, uint pageNumber);
    }
}
