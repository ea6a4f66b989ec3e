using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    /// <summary>
    /// Implements a catalog browse tree specific to system state safesets.
    /// </summary>
    internal class SystemStateCatalogBrowseTree : AbstractBrowseTree, ICatalogBrowseTree
    {
        private JobReference jobReference;
        private uint safesetId;

        internal SystemStateCatalogBrowseTree(IAgentInternal agent, JobReference jobReference, uint safesetId)
            : base(agent)
        {
            if (jobReference == null)
            {
                throw new ArgumentNullException("jobReference");
            }

            this.jobReference = jobReference;
            this.safesetId = safesetId;
        }

        #region System State Catalog Specific Methods

        /// <summary>
        /// Queries the agent to determin if the Active Directory subsystem is present and if so,
        /// if it is online or not.
        /// </summary>
        /// <returns>
        /// An ActiveDirectoryState value stating whether the Active Directory subsystem was
        /// NotPresent, ActiveDirectoryState.PresentAndOnline, or
        /// ActiveDirectoryState.PresentAndReadyForRecovery
        /// </returns>
        public ActiveDirectoryState GetActiveDirectoryState()
        {
            // Each call queries the agent again, because the subsystem list is not cached in this
            // class.
            System.Collections.ObjectModel.ReadOnlyCollection<string> nodenames =
                agent.GetCatalogSystemStateInfo(jobReference, safesetId);

            // if AD not listed then it is not present
            if (!nodenames.Contains(SubsystemType.ActiveDirectory.ToString()))
            {
                return ActiveDirectoryState.NotPresent;
            }

            // if AD listed and its state is active then it is online
            if (agent.GetSubsystemState(SubsystemType.ActiveDirectory.ToString()) == SubsystemStateType.Active.ToString())
            {
                return ActiveDirectoryState.PresentAndOnline;
            }

            return ActiveDirectoryState.PresentAndReadyForRecovery;
        }

        /// <summary>
        /// Returns true when the safeset lists the cluster database subsystem.
        /// </summary>
        public bool IsClusterBackedUp()
        {
            System.Collections.ObjectModel.ReadOnlyCollection<string> nodenames = agent.GetCatalogSystemStateInfo(jobReference, safesetId);

            return nodenames.Contains(SubsystemType.ClusterDatabase.ToString());
        }

        /// <summary>
        /// Loads the root level available subsystems/items
        /// </summary>
        protected override ICollection<INode> LoadRootNodes()
        {
            List<INode> nodes = new List<INode>();

            try
            {
                System.Collections.ObjectModel.ReadOnlyCollection<string> nodenames = agent.GetCatalogSystemStateInfo(jobReference, safesetId);
                SystemStateCatalogNodeFactory nodeFactory = new SystemStateCatalogNodeFactory(this.agent, string.Empty);
                
                // Check for a ghost restore. If the message is ghost then we need to display the ghost safeset
                // so the user can do an ADRE restore.
                if(nodenames.Any(x => x == SystemStateType.GhostDrives.ToString()))
                {
                    ICatalogNode node = nodeFactory.Create(SystemStateType.GhostDrives.ToString(), safesetId);
                    nodes.Add(node);
                }
                else
                {
                    // An empty parent id marks these as root-level nodes.
                    return CreateChildNodes(nodenames, string.Empty);
                }

                return nodes;
            }
            catch(TalviVel.Shared.BamsException ex)
            {
                // Agent error code -701 maps to CatalogNotFound, and every other agent error maps
                // to BrowseCatalogFailed.
                if(ex.RootCause.ErrorCode == AgentStatusCodes.Errors.CatalogNotFound)
                {
                    throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.CatalogNotFound,
                        ex.Message, ex);
                }

                throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.BrowseCatalogFailed, 
                    ex.Message, ex);
            }
        }

        private List<INode> CreateChildNodes(IEnumerable<string> nodeNames, string parentId)
        {
            List<INode> nodes = new List<INode>();
            SystemStateCatalogNodeFactory nodeFactory = new SystemStateCatalogNodeFactory(this.agent, parentId);

            foreach (string nodename in nodeNames)
            {
                ICatalogNode node = nodeFactory.Create(nodename, safesetId);

                // The factory returns null for names it cannot place at this level, and those are
                // dropped.
                if (node != null)
                {
                    nodes.Add(node);
                }
            }

            // Display order is system files first, then the unselectable nodes, then the other
            // selectable nodes. Within each group the order from the agent is kept.
            List<INode> orderedNodes = new List<INode>();
            orderedNodes.AddRange(nodes.Where(n => n.NodeType == NodeType.SystemState_SystemFiles));
            orderedNodes.AddRange(nodes.Where(n => (!(n is ISelectableNode)) && (n.NodeType != NodeType.SystemState_SystemFiles)));
            orderedNodes.AddRange(nodes.Where(n => n is ISelectableNode && (n.NodeType != NodeType.SystemState_SystemFiles)));

            return orderedNodes;
        }

        #endregion

        #region ICatalogBrowseTree Members

        /// <summary>
        /// The safesetId argument, not the field, is used for the agent query. The node ids still
        /// come from the stored field.
        /// </summary>
        public IEnumerable<INode> GetChildNodes(string parentId, uint safesetId)
        {
            try
            {
                System.Collections.ObjectModel.ReadOnlyCollection<string> nodenames =
                    agent.GetCatalogSystemStateInfo(jobReference, safesetId);

                // The whole subsystem list is read again and only the parent id changes, so
                // children are the same names placed under parentId.
                return CreateChildNodes(nodenames, parentId);
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                if (ex.RootCause.ErrorCode == AgentStatusCodes.Errors.CatalogNotFound)
                {
                    throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.CatalogNotFound,
                        ex.Message, ex);
                }

                throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.BrowseCatalogFailed, 
                    ex.Message, ex);
            }
        }

        #endregion

        #region ICatalogBrowseTree Members

        /// <summary>
        /// Paging is not supported at this time; all child nodes are returned.
        /// </summary>
        public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId, uint pageNumber)
        {
            return this.GetChildNodes(nodeId, safesetId);
        }

        #endregion
    }
}
