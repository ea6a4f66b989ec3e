/*
 * Browse tree for one UNC path given at construction. The root is a single Folder for that path,
 * built locally without calling the agent. Children are fetched with UNC browse requests that
 * carry the caller's credentials and the tree's job id. EnablePaging chooses between one page and
 * the full listing, except in the page-number overload, which always fetches one page.
 */
using System;
using System.Collections.Generic;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing.FileSystem;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    using System.Collections.Generic;
    using TalviVel.Shared.Constants;
    using TalviVel.UI.Shared.Business.Agents;
    using TalviVel.UI.Shared.Business.Browsing.FileSystem;
    using TalviVel.UI.Shared.Business.Common;

    [Serializable]
    internal class UncFileSystemBrowseTree : AbstractBrowseTree, IObjectBrowseTree
    {
        private INodeFactory nodeFactory;

        private string uncPath;

        private string jobId;

        internal UncFileSystemBrowseTree(IAgentInternal agent, string uncPath, string jobId)
            : base(agent)
        {
            this.nodeFactory = new FileSystemNodeFactory(agent, null);

            this.uncPath = uncPath;
            this.jobId = jobId;
        }

        protected override ICollection<INode> LoadRootNodes()
        {
            // The UNC path fills the id, both names and both paths, and the folder has no parent.
            List<INode> roots = new List<INode>(new[] { new Folder(this.uncPath, this.uncPath, this.uncPath, this.uncPath, this.uncPath, this.agent, null) });
            return roots;
        }

        public IEnumerable<INode> GetChildNodes(string nodeId, Credentials credentials)
        {
            // Credentials come from each call rather than from the tree, so each expansion sends
            // only what that call passes.
            IObjectBrowseRequest browseRequest = new UncFileSystemBrowseRequest(nodeId, this.PageSize, credentials, this.jobId);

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
            UncFileSystemBrowseRequest browseRequest = new UncFileSystemBrowseRequest(nodeId, this.PageSize, credentials, this.jobId);
            browseRequest.PageNumber = pageNumber;

            return this.agent.BrowseObjects(browseRequest, this.nodeFactory);
        }
    }
}
