using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.Oracle
{
    /// <summary>
    /// Represents a browse tree for the agent side Oracle objects.
    /// </summary>
    [Serializable]
    internal partial class OracleBrowseTree : AbstractBrowseTree, IObjectBrowseTree
    {
        private INodeFactory nodeFactory;
        #region Constructors
        internal OracleBrowseTree(IAgentInternal agent)
            : base(agent)
        {
            this.nodeFactory = new OracleNodeFactory();
        }
        #endregion // Constructors

        /// <summary>
        /// Get the child nodes of a parent node.
        /// </summary>
        /// <param name="nodeId">The parent node ID.</param>
        /// <returns>A collection of nodes which are the child nodes at the level of the input nodeId.</returns>
        public IEnumerable<INode> GetChildNodes(string nodeId, Credentials credentials)
        {
            // instantiate the browse request
            IObjectBrowseRequest request = new OracleBrowseRequest(nodeId, this.PageSize, credentials);
            // the first time we need to set the page number
            request.PageNumber = 1;

            // browse, store, and return
            IEnumerable<INode> nodes = null;
            try
            {
                // A NotImplementedException from the agent makes this method return null instead
                // of a collection.
                nodes = this.agent.BrowseObjects(request, this.nodeFactory);
            }
            catch (NotImplementedException)
            {
            }
            return nodes;
        }
    } // class OracleBrowseTree
}
