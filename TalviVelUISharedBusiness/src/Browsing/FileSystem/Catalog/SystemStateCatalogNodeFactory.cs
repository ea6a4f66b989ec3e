/*
 * Creates system state catalog nodes from subsystem names. The node class depends on two things:
 * whether the factory's parent Id is empty (root level), and which node type
 * SystemStateNodeFactory assigns to the name. Names that should not appear at the current level
 * return null, and callers must skip them. The SOAP-entry overloads are not supported and throw.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    /// <summary>
    /// Creates catalog nodes specialized for system state safesets.
    /// </summary>
    internal class SystemStateCatalogNodeFactory : ICatalogNodeFactory
    {
        private IAgentInternal agent;
        /// <summary>
        /// An empty string means the nodes are created at root level, and null is rejected. At
        /// child level this value is the prefix of every node Id.
        /// </summary>
        private string parentId;

        public SystemStateCatalogNodeFactory(IAgentInternal agent, string parentId)
        {
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            if (parentId == null)
            {
                throw new ArgumentNullException("parentId");
            }

            this.agent = agent;
            this.parentId = parentId;
        }

        public ICatalogNode Create(string name, uint safesetId)
        {
            NodeType nodeType = SystemStateNodeFactory.GetNodeType(name);
            string displayName = SystemStateNodeFactory.GetDisplayName(nodeType);
            // Every node, at any level, gets the system state display name as its display path.
            string displayPath = SystemStateNodeFactory.GetDisplayName(NodeType.SystemState);
            string localParentId = this.parentId;
            string nodeId;
            if (string.IsNullOrEmpty(parentId))
            {
                // Root-level Ids start from the tree's fixed root Id; the container node keeps it
                // unchanged.
                nodeId = SystemStateBrowseTree.RootId;

                switch (nodeType)
                {
                    case NodeType.SystemState:
                        return new CatalogSystemStateContainerNode(nodeId, name, displayName, nodeType, agent, safesetId);

                    // this is the case when subsystem comes with an ERROR
                    case NodeType.SystemState_SubsystemAvailableButItsCorrrupt:
                    case NodeType.SystemState_SchemaPresentPartitionsNotAvailable:
                    case NodeType.SystemState_SubsystemFiles:
                        // Selectable root items extend the root Id with the name and the agent's
                        // separator, so each item has its own Id.
                        nodeId += name + agent.GetFileSystemSeparator();

                        return new CatalogSystemStateSelectableItemNode(nodeType, nodeId,
                            displayName, name, displayPath, localParentId, agent, safesetId);
                }

                // Any other node type at root level yields no node.
                return null;
            }
            else
            {
                // With parent "P\", name "X" and a separator of "\", the Id is "P\X\".
                string fullItemName = parentId + name + agent.GetFileSystemSeparator();

                switch (nodeType)
                {
                    // A system state container is only created at root level, never beneath
                    // another node.
                    case NodeType.SystemState:
                        return null;

                    // this is the case when subsystem comes with an ERROR
                    case NodeType.SystemState_SubsystemAvailableButItsCorrrupt:
                    case NodeType.SystemState_SchemaPresentPartitionsNotAvailable:
                    case NodeType.SystemState_SubsystemFiles:
                    // System files can be selected only at child level; at root level they fall
                    // through to null.
                    case NodeType.SystemState_SystemFiles:
                        return new CatalogSystemStateSelectableItemNode(nodeType, fullItemName,
                            displayName, name, displayPath, localParentId, agent, safesetId);
                }

                // Every remaining node type at child level becomes a node that can be browsed but
                // not selected.
                return new CatalogSystemStateUnselectableItemNode(fullItemName,
                    name, displayName, nodeType, agent, safesetId);
            }
        }

        public ICatalogNode Create(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
        {
            // Does not support SOAP style objects
            throw new NotImplementedException();
        }

        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            // Does not support SOAP style objects
            throw new NotImplementedException();
        }
    }
}
