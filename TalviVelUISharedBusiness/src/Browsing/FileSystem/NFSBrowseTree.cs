/*
 * Browse tree for NFS. The roots are the agent's listing for an empty start location, and the
 * children are the listing for a node id. One FileSystemNodeFactory, created with a null parent
 * id, turns both into nodes. EnablePaging chooses between one page of PageSize entries and the
 * full listing, except in the page-number overload. Credentials are accepted but never sent.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing.FileSystem;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    using System.Collections.Generic;
    using TalviVel.UI.Shared.Business.Agents;
    using TalviVel.UI.Shared.Business.Browsing.FileSystem;
    using TalviVel.UI.Shared.Business.Common;

    [Serializable]
    internal class NFSBrowseTree : AbstractBrowseTree, IObjectBrowseTree
    {
        private INodeFactory nodeFactory;

        internal NFSBrowseTree(IAgentInternal agent)
            : base(agent)
        {
            this.nodeFactory = new FileSystemNodeFactory(agent, null);
        }

        protected override ICollection<INode> LoadRootNodes()
        {
            List<INode> roots = new List<INode>();

            // Note: this function exists as a null terminating / sentinal for the recursion. Technically this is
            //       actually directory requested, where "" is the start of the directory tree.
            IObjectBrowseRequest browseRequest = new NFSBrowseRequest(string.Empty, this.PageSize);

            if (this.EnablePaging)
            {
                ICollection<INode> nodes = this.agent.BrowseObjects(browseRequest, this.nodeFactory);

                roots.AddRange(nodes);
            }
            else
            {
                ICollection<INode> nodes = this.agent.BrowseAllObjects(browseRequest, this.nodeFactory);

                roots.AddRange(nodes);
            }

            return roots;
        }

        /// <summary>
        /// Unlike FileSystemBrowseTree there is no routing by id: every id, including a root's,
        /// goes to the agent as an NFS start location.
        /// </summary>
        public IEnumerable<INode> GetChildNodes(string nodeId, Credentials credentials)
        {
            IObjectBrowseRequest browseRequest = new NFSBrowseRequest(nodeId, this.PageSize);

            ICollection<INode> childNodes;

            if (this.EnablePaging)
            {
                childNodes = this.agent.BrowseObjects(browseRequest, this.nodeFactory);
            }
            else
            {
                childNodes = this.agent.BrowseAllObjects(browseRequest, this.nodeFactory);
            }

            return childNodes;
        }

        public IEnumerable<INode> GetChildNodes(string nodeId, uint pageNumber, Credentials credentials)
        {
            // PageNumber is set after construction, and BrowseObjects is called regardless of
            // EnablePaging, so this overload always fetches just that page.
            NFSBrowseRequest browseRequest = new NFSBrowseRequest(nodeId, this.PageSize);
            browseRequest.PageNumber = pageNumber;

            return this.agent.BrowseObjects(browseRequest, this.nodeFactory);
        }
    }
}
