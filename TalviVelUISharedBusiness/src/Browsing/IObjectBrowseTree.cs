using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// Object trees browse live data sources, so credentials replace the safeset id used by catalog
    /// trees.
    /// </summary>
    public interface IObjectBrowseTree : IBrowseTree
    {
        /// <summary>The child nodes of the specified node.</summary>
        /// <param name="nodeId">The unique identifier of the node whose children to return.</param>
        /// <param name="credentials">Data source credentials to acquire access to the specified node; only used if required by the data source.</param>
        IEnumerable<INode> GetChildNodes(string nodeId, Credentials credentials);

        /// <summary>The child nodes of the specified node.</summary>
        /// <param name="nodeId">The unique identifier of the node whose children to return.</param>
        /// <param name="pageNumber">The page number to return child nodes for.</param>
        /// <param name="credentials">Data source credentials to acquire access to the specified node; only used if required by the data source.</param>
        /// <remarks>
        ///     If <paramref name="pageNumber"/> is 0, a <see cref="MoreNode"/> is automatically
        ///     inserted at first, except if this instance's <see cref="IBrowseTree.EnablePaging">EnablePaging</see>
        ///     property is <see langword="false" />.
        /// </remarks>
        IEnumerable<INode> GetChildNodes(string nodeId, uint pageNumber, Credentials credentials);
    }
}
