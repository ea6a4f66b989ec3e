/*
 * Loads the alternate safeset location tree from an agent, both its roots and the children of any
 * node. Each load builds an AlternateSafesetLocationBrowseRequest and passes it, with a shared
 * node factory, to the agent, which returns the created nodes. Roots start from an empty location,
 * and children start from the parent's node ID. The page size comes from the tree, which defaults
 * to 1000 and never allows zero. EnablePaging chooses between fetching a single page and fetching
 * every page.
 */
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// Represents a browse tree containing nodes, and mechanisms for lazily loading those nodes.
    /// </summary>
    [System.Serializable]
    internal class AlternateSafesetLocationBrowseTree : AbstractBrowseTree, IObjectBrowseTree
    {
        #region Member variables
        /// <summary>
        /// The node factory.
        /// </summary>        
        private INodeFactory nodeFactory;
        #endregion

        private DataSourceType dataSourceType;

        internal AlternateSafesetLocationBrowseTree(IAgentInternal agent, DataSourceType dataSourceType)
            : base( agent )
        {
            // A single factory with a null parent is reused for every load.
            this.nodeFactory = new AlternateSafesetLocationNodeFactory( agent, null );

            this.dataSourceType = dataSourceType;
        }
                                
        /// <summary>
        /// Take the list of browse 
        /// results and create INode children
        /// for the ALTERNATE\SAFESET location
        /// </summary>
        protected override ICollection<INode> LoadRootNodes()
        {
            // The empty start location asks for the top-level entries. With no prefix, the
            // factory's node IDs begin with the entry name alone.
            AlternateSafesetLocationBrowseRequest browseRequest =
                new AlternateSafesetLocationBrowseRequest( string.Empty, this.PageSize, this.dataSourceType );

            if (this.EnablePaging)
            {
                // Returns only the requested page. When more entries remain, the factory's
                // CreateMore path can add a More node to continue.
                return agent.BrowseObjects( browseRequest, nodeFactory );
            }
            else
            {
                return agent.BrowseAllObjects( browseRequest, nodeFactory );
            }
        }

        /// <summary>
        /// The node ID becomes the start location. The factory builds each child's ID by prefixing
        /// that start location, so every child ID begins with its parent's ID, which the tree's ID
        /// lookup relies on.
        /// </summary>
        public IEnumerable<INode> GetChildNodes(string nodeId, Common.Credentials credentials)
        {
            AlternateSafesetLocationBrowseRequest browseRequest =
                new AlternateSafesetLocationBrowseRequest(nodeId, this.PageSize, this.dataSourceType);

            ICollection<INode> children;
            if (this.EnablePaging)
            {
                children = agent.BrowseObjects(browseRequest, nodeFactory);
            }
            else
            {
                children = agent.BrowseAllObjects(browseRequest, nodeFactory);
            }
            return children;
        }

        public IEnumerable<INode> GetChildNodes(string nodeId, uint pageNumber, Common.Credentials credentials)
        {
            AlternateSafesetLocationBrowseRequest browseRequest =
                new AlternateSafesetLocationBrowseRequest(nodeId, this.PageSize, this.dataSourceType);
            // The page number is set directly and the agent is always called with a single-page
            // browse, whatever EnablePaging says.
            browseRequest.PageNumber = pageNumber;
            return agent.BrowseObjects(browseRequest, nodeFactory);
        }
    }
}
