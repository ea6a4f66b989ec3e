using System;
using System.Collections.Generic;
using TalviVel.Shared;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    /// <summary>
    /// An IObjectBrowseTree implementation for Exchange 2007 sets.
    /// </summary>
    [Serializable]
    internal class Exchange2007BrowseTree : AbstractBrowseTree, IObjectBrowseTree
    {
        private INodeFactory nodeFactory;

        /// <summary>
        /// Creates an Exchange2007BrowseTree that uses the provided TalviVel agent.
        /// </summary>
        internal Exchange2007BrowseTree(IAgentInternal agent)
            : base(agent)
        {
            this.nodeFactory = new Exchange2007NodeFactory(agent, null);
        }

        /// <summary>
        /// Load datasource nodes.
        /// </summary>
        protected override ICollection<INode> LoadRootNodes()
        {
            try
            {
                Exchange2007BrowseRequest browseRequest = new Exchange2007BrowseRequest(string.Empty, this.PageSize);

                if (this.EnablePaging)
                {
                    // With paging enabled, only the first page is returned. Otherwise every page
                    // is fetched.
                    return this.agent.BrowseObjects(browseRequest, this.nodeFactory);
                }
                else
                {
                    return this.agent.BrowseAllObjects(browseRequest, this.nodeFactory);
                }
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                throw new BrowseBusinessException(BrowseBusinessException.ReasonType.LoadBackupRootNodesFailed, ex.Message, ex);
            }
        }

        #region IObjectBrowseTree implementation

        public IEnumerable<INode> GetChildNodes(string nodeId, Credentials credentials)
        {
            INodeFactory localNodeFactory = new Exchange2007NodeFactory(this.agent, null);
            IObjectBrowseRequest browseRequest = new Exchange2007BrowseRequest(nodeId, this.PageSize);

            ICollection<INode> nodes;
            // The single-page or all-pages choice follows EnablePaging, and no page number is set.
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
            IObjectBrowseRequest browseRequest = new Exchange2007BrowseRequest(nodeId, this.PageSize);
            // This overload always fetches a single page, whatever EnablePaging is set to.
            browseRequest.PageNumber = pageNumber;

            // It uses the shared root factory, while the overload above builds a new factory on
            // each call.
            ICollection<INode> nodes = this.agent.BrowseObjects(browseRequest, this.nodeFactory);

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
    }
}
