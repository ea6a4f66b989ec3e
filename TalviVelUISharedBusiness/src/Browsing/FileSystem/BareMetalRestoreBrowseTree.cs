using System.Collections.Generic;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    /// <summary>
    /// Represents a browse tree for the agent side bare metal restore devices.
    /// </summary>
    class BareMetalRestoreBrowseTree : AbstractBrowseTree, IObjectBrowseTree
    {
        /// <summary>
        /// With the enum name N, this gives "$N$:\".
        /// </summary>
        public static string RootId { get{ return "$"+DataSourceType.BareMetalRestore.ToString()+@"$:\"; } }
        /// <summary>
        /// Same form as RootId with "Linux" inserted after the first '$'.
        /// </summary>
        public static string LinuxRootId { get { return @"$Linux" + DataSourceType.BareMetalRestore.ToString() + @"$:\"; } }
        #region Constructors
        internal BareMetalRestoreBrowseTree(IAgentInternal agent)
            : base(agent) {
        }
        #endregion // Constructors

        #region AbstractBrowseTree Members
        protected override ICollection<INode> LoadRootNodes()
        {
            // The root factory gets an empty parent id.
            BareMetalRestoreNodeFactory factory = new BareMetalRestoreNodeFactory(agent, string.Empty);
            return new List<INode>() { factory.CreateRootNode() };
        }
        #endregion // AbstractBrowseTree Members

        /// <summary>
        /// Get the child nodes of a parent node.
        /// </summary>
        /// <param name="parentId">The parent node ID.</param>
        /// <returns>A collection of nodes which are the child nodes at the level of the input nodeId.</returns>
        public IEnumerable<INode> GetChildNodes( string parentId, Credentials credentials )
        {
            //instantiate node factory
            BareMetalRestoreNodeFactory factory = new BareMetalRestoreNodeFactory(agent, parentId);

            // instantiate the browse request
            BareMetalRestoreBrowseRequest browseRequest = 
                new BareMetalRestoreBrowseRequest(string.Empty,
                                                PageSize);

            // browse, store, and return
            return this.agent.BrowseAllObjects(browseRequest, factory);
        }

        /// <summary>
        /// Support paginated browsing. This caller provides a specific page number.
        /// Subsequent pages may be retrieved by calling GetChildNodes(string) only.
        /// </summary>
        /// <param name="parentId">The parent node ID.</param>
        /// <param name="pageNumber">The page to retrieve.</param>
        /// <returns>A collection of nodes which are the child nodes at the level of the input nodeId.</returns>
        public IEnumerable<INode> GetChildNodes( string parentId, uint pageNumber, Credentials credentials )
        {
            // just return all of them
            return this.GetChildNodes(parentId, credentials);
        }
    } // class BareMetalRestoreBrowseTree
}
