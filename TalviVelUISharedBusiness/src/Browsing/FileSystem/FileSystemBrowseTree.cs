/*
 * Builds the local backup browse tree. The root level gathers optional entire-machine,
 * system-state and bare-metal-restore nodes by agent feature, then appends the agent's listing of
 * the top of the file system. GetChildNodes routes a node id through getDataSourceType. The BMR
 * and system-state root ids are handed to fresh BareMetalRestoreBrowseTree and
 * SystemStateBrowseTree instances, and every other id is browsed as a local path. EnablePaging
 * chooses between one page of PageSize entries and the full listing.
 */
using System;
using System.Collections.Generic;
using TalviVel.Shared;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Include;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    [Serializable]
    internal class FileSystemBrowseTree : AbstractBrowseTree, IObjectBrowseTree
    {
        /// <summary>
        /// Shared by root loading and the paged child lookup; it is created with a null parent id,
        /// and the unpaged child lookup builds its own factory with the same arguments.
        /// </summary>
        private INodeFactory nodeFactory;

        internal FileSystemBrowseTree(IAgentInternal agent)
            : base(agent)
        {
            this.nodeFactory = new FileSystemNodeFactory(agent, null);
        }

        protected override ICollection<INode> LoadRootNodes()
        {
            try
            {
                List<INode> roots = new List<INode>();

                // The order of these blocks fixes the order of the roots: entire machine, then
                // system state, then BMR, then file system entries.
                if (agent.AgentFeatures.SupportsBackupEntireMachine)
                {
                    // Skip creating node if not supported

                    INode entireMachineNode = nodeFactory.Create(TalviVel.Shared.Constants.DataSourceType.File, NodeType.BackupEntireMachine);
                    roots.AddRange(new List<INode> { entireMachineNode });
                }

                if (agent.AgentFeatures.SupportsSystemState)
                {
                    // don't create system state node unless underlying support exists
                    SystemStateBrowseTree systemStateBrowseTree = new SystemStateBrowseTree(this.agent);
                    IEnumerable<INode> systemState = systemStateBrowseTree.RootNodes;
                    roots.AddRange(systemState);
                }

                // Either standard or Linux BMR support is enough for BMR roots to be added.
                if (agent.AgentFeatures.SupportsBareMetalRestore || agent.AgentFeatures.SupportsLinuxBareMetalRestore)
                {
                    // don't create bare metal node unless underlying support exists
                    BareMetalRestoreBrowseTree bareMetalRestoreBrowseTree = new BareMetalRestoreBrowseTree(this.agent);
                    IEnumerable<INode> bareMetalRestoreNodes = bareMetalRestoreBrowseTree.RootNodes;
                    roots.AddRange(bareMetalRestoreNodes);

                }

                // Note: this function exists as a null terminating / sentinal for the recursion. Technically this is
                //       actually directory requested, where "" is the start of the directory tree.
                IObjectBrowseRequest browseRequest = new FileSystemBrowseRequest(string.Empty, this.PageSize);

                // With paging the agent returns a single page of PageSize entries; otherwise it
                // returns the full listing.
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
            catch (BamsException ex)
            {
                throw new BrowseBusinessException(BrowseBusinessException.ReasonType.LoadBackupRootNodesFailed,
                    ex.Message, ex);
            }
        }

        /// <summary>
        /// Classifies an id by exact string match. Either BMR root id maps to BMR and the
        /// system-state root id maps to SYSTEM_STATE. Every other id, including an empty one or a
        /// path below a BMR root, maps to LOCAL_FILE.
        /// </summary>
        internal static DataSourceType getDataSourceType(string id)
        {
            if (id == BareMetalRestoreBrowseTree.RootId ||
                id == BareMetalRestoreBrowseTree.LinuxRootId)
            {
                return DataSourceType.BMR;
            }

            if (id == SystemStateBrowseTree.RootId)
            {
                return DataSourceType.SYSTEM_STATE;
            }

            return DataSourceType.LOCAL_FILE;
        }

        /// <summary>
        /// Each possible id class has a case, so the null initial value is replaced before
        /// returning; credentials are used in no branch, and the delegated trees receive null.
        /// </summary>
        public IEnumerable<INode> GetChildNodes(string nodeId, Credentials credentials)
        {
            DataSourceType dataSourceType = FileSystemBrowseTree.getDataSourceType(nodeId);

            IEnumerable<INode> childNodes = null;
            switch (dataSourceType)
            {
                case DataSourceType.LOCAL_FILE:
                {
                    FileSystemNodeFactory nodeFactory = new FileSystemNodeFactory(this.agent, null);

                    // See above note. This is the equivalent of "" which is also the base case for starting
                    // a recursive browse request.
                    IObjectBrowseRequest browseRequest = new FileSystemBrowseRequest(nodeId, this.PageSize);

                    // Here paging follows EnablePaging, unlike the paged overload below, which
                    // always asks for a single page.
                    if (this.EnablePaging)
                    {
                        childNodes = this.agent.BrowseObjects(browseRequest, nodeFactory);
                    }
                    else
                    {
                        childNodes = this.agent.BrowseAllObjects(browseRequest, nodeFactory);
                    }
                    break;
                }

                case DataSourceType.BMR:
                {
                    BareMetalRestoreBrowseTree browseTree = new BareMetalRestoreBrowseTree(this.agent);
                    childNodes = browseTree.GetChildNodes(nodeId, null);
                    break;
                }

                case DataSourceType.SYSTEM_STATE:
                {
                    SystemStateBrowseTree browseTree = new SystemStateBrowseTree(this.agent);
                    childNodes = browseTree.GetChildNodes(nodeId, null);
                    break;
                }
            }

            return childNodes;
        }

        /// <summary>
        /// The page number applies only to local paths; BMR and system-state children come back
        /// from their own trees, which receive no page number.
        /// </summary>
        public IEnumerable<INode> GetChildNodes(string nodeId, uint pageNumber, Credentials credentials)
        {
            DataSourceType dataSourceType = FileSystemBrowseTree.getDataSourceType(nodeId);

            IEnumerable<INode> childNodes = null;
            switch (dataSourceType)
            {
                case DataSourceType.LOCAL_FILE:
                {
                    FileSystemBrowseRequest browseRequest = new FileSystemBrowseRequest(nodeId, this.PageSize);
                    browseRequest.PageNumber = pageNumber;

                    // This uses the tree's shared factory rather than a fresh one, unlike the
                    // unpaged overload.
                    childNodes = this.agent.BrowseObjects(browseRequest, this.nodeFactory);
                    break;
                }

                case DataSourceType.BMR:
                {
                    BareMetalRestoreBrowseTree browseTree = new BareMetalRestoreBrowseTree(this.agent);
                    childNodes = browseTree.GetChildNodes(nodeId, null);
                    break;
                }

                case DataSourceType.SYSTEM_STATE:
                {
                    SystemStateBrowseTree browseTree = new SystemStateBrowseTree(this.agent);
                    childNodes = browseTree.GetChildNodes(nodeId, null);
                    break;
                }
            }

            return childNodes;
        }
    }
}
