/*
 * Serves the Exchange 2010 object browse tree. It sends browse requests through the agent, either
 * paged or all at once as EnablePaging decides, and builds nodes with an Exchange 2010 factory.
 * Root loading starts from an empty location and turns agent errors into a browse business
 * exception. Child loading stamps each node with this tree so that later expansions come back
 * here.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    [Serializable]
    internal class Exchange2010BrowseTree : AbstractBrowseTree, IObjectBrowseTree
    {
        private INodeFactory nodeFactory;

        internal Exchange2010BrowseTree(IAgentInternal agent)
            : base(agent)
        {
            // The factory has no parent and serves root loading and explicit page requests.
            nodeFactory = new Exchange2010NodeFactory(agent, null);
        }

        protected override ICollection<INode> LoadRootNodes()
        {
            try
            {
                var browseRequestExchange2010 = new Exchange2010BrowseRequest(string.Empty, PageSize);

                // Call the web service to load the data.
                if (EnablePaging)
                {
                    return agent.BrowseObjects(browseRequestExchange2010, nodeFactory);
                }
                else
                {
                    return agent.BrowseAllObjects(browseRequestExchange2010, nodeFactory);
                }
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                // Only agent BamsException errors are wrapped; any other exception propagates
                // unchanged.
                throw new BrowseBusinessException(BrowseBusinessException.ReasonType.LoadBackupRootNodesFailed, ex.Message, ex);
            }
        }

        public IEnumerable<INode> GetChildNodes(string nodeId, Credentials credentials)
        {
            // A fresh factory is built per call, with no parent, just like the shared one.
            var nodeFactory = new Exchange2010NodeFactory(agent, null);
            IObjectBrowseRequest browseRequestExchange2010 = new Exchange2010BrowseRequest(nodeId, PageSize);

            ICollection<INode> nodes;
            if (EnablePaging)
            {
                nodes = agent.BrowseObjects(browseRequestExchange2010, nodeFactory);
            }
            else
            {
                nodes = agent.BrowseAllObjects(browseRequestExchange2010, nodeFactory);
            }

            foreach (var node in nodes)
            {
                // Setting Tree on each node lets its expansion call back into this tree.
                node.Tree = this;
            }
            return nodes;
        }

        public IEnumerable<INode> GetChildNodes(string nodeId, uint pageNumber, Credentials credentials)
        {
            IObjectBrowseRequest browseRequestExchange2010 = new Exchange2010BrowseRequest(nodeId, PageSize); ;
            // The page number is set before the call, so the agent returns that page. This
            // overload always pages, whatever EnablePaging says.
            browseRequestExchange2010.PageNumber = pageNumber;
            ICollection<INode> nodes = agent.BrowseObjects(browseRequestExchange2010, nodeFactory);

            foreach (var node in nodes)
            {
                node.Tree = this;
            }
            return nodes;
        }
    }
}
