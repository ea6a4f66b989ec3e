/*
 * An object browse tree over the agent's vSphere inventory. Every query builds a
 * VsphereBrowseRequest for a start location and hands it, with a VsphereNodeFactory, to the agent,
 * which returns the nodes. When EnablePaging is set the agent's BrowseObjects is used; otherwise
 * BrowseAllObjects is used, except in the page-number overload, which always pages. Children
 * returned by the two GetChildNodes overloads are bound to this tree so they can call back into it
 * when opened.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Common;
using Credentials = TalviVel.UI.Shared.Business.Common.Credentials;

namespace TalviVel.UI.Shared.Business.Browsing.Vsphere
{
    [Serializable]
    internal class VsphereBrowseTree : AbstractBrowseTree, IObjectBrowseTree
    {
        /// <summary>
        /// Shared by root loading and the paged child query. It is created with no parent, so the
        /// nodes it builds have a null parent.
        /// </summary>
        private INodeFactory nodeFactory;

        internal VsphereBrowseTree(IAgentInternal agent) : base(agent)
        {
            this.nodeFactory = new VsphereNodeFactory(agent, null);
        }
        
        protected override ICollection<INode> LoadRootNodes()
        {
            try
            {
                // Root nodes are requested with an empty start location.
                VsphereBrowseRequest browseRequest = new VsphereBrowseRequest(string.Empty, this.PageSize);
                if (this.EnablePaging)
                {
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

        public IEnumerable<INode> GetChildNodes(string nodeId, Credentials credentials)
        {
            // A fresh factory is made per call, again with a null parent.
            INodeFactory nodeFactory = new VsphereNodeFactory((IAgentInternal)this.agent, null);
            IObjectBrowseRequest browseRequest = new VsphereBrowseRequest(nodeId, this.PageSize);
            ICollection<INode> nodes;
            if (this.EnablePaging)
            {
                nodes = this.agent.BrowseObjects(browseRequest, nodeFactory);
            }
            else
            {
                nodes = this.agent.BrowseAllObjects(browseRequest, nodeFactory);
            }

            // Each node is given this tree so that, for example, VsphereVMServerNode.Open can ask
            // the tree for its own children.
            foreach (INode node in nodes)
            {
                node.Tree = this;
            }

            return nodes;
        }

        /// <summary>
        /// Always uses BrowseObjects for the given page, whatever EnablePaging says; credentials
        /// are not used.
        /// </summary>
        public IEnumerable<INode> GetChildNodes(string nodeId, uint pageNumber, Credentials credentials)
        {
            IObjectBrowseRequest browseRequest = new VsphereBrowseRequest(nodeId, this.PageSize);
            browseRequest.PageNumber = pageNumber;
            ICollection<INode> nodes = this.agent.BrowseObjects(browseRequest, this.nodeFactory);

            foreach (INode node in nodes)
            {
                node.Tree = this;
            }
            return nodes;
        }
    }
}
