using System;
using System.Collections.Generic;
using TalviVel.Shared;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    /// <summary>
    /// An IObjectBrowseTree implementation for backup sets containing Exchange 2003 data.
    /// </summary>
    [Serializable]
    internal class Exchange2003BrowseTree : AbstractBrowseTree, IObjectBrowseTree
    {
        private INodeFactory nodeFactory;

        /// <summary>
        /// Creates an Exchange2003BrowseTree that uses the provided TalviVel agent.
        /// </summary>
        internal Exchange2003BrowseTree(IAgentInternal agent)
            : base(agent)
        {
            this.nodeFactory = new Exchange2003NodeFactory(agent, null);
        }

        /// <summary>
        /// Load the datasource node.
        /// </summary>
        protected override ICollection<INode> LoadRootNodes()
        {
            try
            {
                Exchange2003BrowseRequest browseRequest = new Exchange2003BrowseRequest(string.Empty, this.PageSize);
                // Root loading always fetches every page and ignores EnablePaging, unlike the
                // Exchange 2007 tree.
                return this.agent.BrowseAllObjects(browseRequest, this.nodeFactory);
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                throw new BrowseBusinessException(BrowseBusinessException.ReasonType.LoadBackupRootNodesFailed, ex.Message, ex);
            }
        }

        #region IObjectBrowseTree implementation

        public IEnumerable<INode> GetChildNodes(string nodeId, Credentials credentials)
        {
            INodeFactory localNodeFactory = new Exchange2003NodeFactory(this.agent, null);
            IObjectBrowseRequest browseRequest = new Exchange2003BrowseRequest(nodeId, this.PageSize);

            ICollection<INode> nodes;
            if (this.EnablePaging == true)
            {
                nodes = this.agent.BrowseObjects(browseRequest, localNodeFactory);
            }
            else
            {
                nodes = this.agent.BrowseAllObjects(browseRequest, localNodeFactory);
            }
            foreach (INode node in nodes)
            {
                // Note: Set the tree as the last thing we do, becuase otherwise we'll find it
                // in the UI after the notification of adding the parent node, and hence the
                // node will be added twice.
                node.Tree = this;
            }

            return nodes;
        }

        #endregion
        #region IObjectBrowseTree Members

        public IEnumerable<INode> GetChildNodes(string nodeId, uint pageNumber, Credentials credentials)
        {
            // Paging is not supported here, so pageNumber is ignored and the single-page or
            // all-pages choice follows EnablePaging.
            return GetChildNodes(nodeId, credentials);
        }

        #endregion
    }
}
