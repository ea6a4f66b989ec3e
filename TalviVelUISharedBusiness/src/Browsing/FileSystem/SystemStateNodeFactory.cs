/*
 * Maps system-state names to node types and localized labels, and builds system-state nodes either
 * from agent browse entries or directly from a data source type. The entry-based Create drops the
 * system-state entry itself, and drops SYSTEM_FILES when the agent lacks support. Where
 * SYSTEM_FILES is supported it becomes a selectable node, and every other entry becomes a
 * read-only unselectable node. The data-source Create builds the root container when parentId is
 * empty and a selectable item otherwise. In both paths an id is parentId, then the name, then a
 * separator.
 */
using System;

using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    internal partial class SystemStateNodeFactory : INodeFactory
    {
        private IAgentInternal agent;
        private string parentId;

        /// <summary>
        /// parentId must not be null, though it may be empty, which marks the factory as building
        /// the root.
        /// </summary>
        public SystemStateNodeFactory(IAgentInternal agent, string parentId)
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

        /// <summary>
        /// Matches the exact, case-sensitive enum name, checking data source names before
        /// SystemStateType names; a name matching neither, such as a lowercase variant, yields
        /// NodeType.Unknown.
        /// </summary>
        internal static NodeType GetNodeType(string name)
        {
            // SystemState and DataSources
            if (name == DataSourceType.Rsm.ToString()) return NodeType.SystemState_Rsm;
            if (name == DataSourceType.TerminalServices.ToString()) return NodeType.SystemState_TerminalServices;
            if (name == DataSourceType.SystemState.ToString()) return NodeType.SystemState;
            if (name == DataSourceType.EventLogs.ToString()) return NodeType.SystemState_EventLogs;

            // SystemState DataSources types
            if (name == SystemStateType.SYSTEM_FILES.ToString()) return NodeType.SystemState_SystemFiles;
            if (name == SystemStateType.COM_PLUS.ToString()) return NodeType.SystemState_ComPlus;
            if (name == SystemStateType.REGISTRY.ToString()) return NodeType.SystemState_Registry;
            if (name == SystemStateType.BOOT_FILES.ToString()) return NodeType.SystemState_BootFiles;
            if (name == SystemStateType.PERFORMANCE_COUNTERS.ToString()) return NodeType.SystemState_PerformanceCounters;
            if (name == SystemStateType.ACTIVE_DIRECTORY.ToString()) return NodeType.SystemState_ActiveDirectory;
            if (name == SystemStateType.CERTIFICATE.ToString()) return NodeType.SystemState_Certificate;
            if (name == SystemStateType.SYSTEM_VOLUME.ToString()) return NodeType.SystemState_SystemVolume;
            if (name == SystemStateType.CLUSTER.ToString()) return NodeType.SystemState_Cluster;
            if (name == SystemStateType.IIS_METABASE.ToString()) return NodeType.SystemState_IISMetabase;
            return NodeType.Unknown;
        }

        /// <summary>
        /// Returns the localized resource string for known system-state node types and otherwise
        /// falls back to the enum name, so Unknown is shown as "Unknown".
        /// </summary>
        internal static string GetDisplayName(NodeType nodeType)
        {
            switch (nodeType)
            {
                case NodeType.SystemState:
                    return Enumerators.DataSourceType_SYSTEM_STATE;
                case NodeType.SystemState_Rsm:
                    return Enumerators.DataSourceType_RSM;
                case NodeType.SystemState_TerminalServices:
                    return Enumerators.DataSourceType_TERMINAL_SERVICES;
                case NodeType.SystemState_EventLogs:
                    return Enumerators.DataSourceType_EVENT_LOGS;
                case NodeType.SystemState_SystemFiles:
                    return Enumerators.SystemStateType_SYSTEM_FILES;
                case NodeType.SystemState_ComPlus:
                    return Enumerators.SystemStateType_COM_PLUS;
                case NodeType.SystemState_Registry:
                    return Enumerators.SystemStateType_REGISTRY;
                case NodeType.SystemState_BootFiles:
                    return Enumerators.SystemStateType_BOOT_FILES;
                case NodeType.SystemState_PerformanceCounters:
                    return Enumerators.SystemStateType_PERFORMANCE_COUNTERS;
                case NodeType.SystemState_NetWareNds:
                    return Enumerators.SystemStateType_NETWARE_NDS;
                case NodeType.SystemState_ActiveDirectory:
                    return Enumerators.SystemStateType_ACTIVE_DIRECTORY;
                case NodeType.SystemState_Certificate:
                    return Enumerators.SystemStateType_CERTIFICATE;
                case NodeType.SystemState_SystemVolume:
                    return Enumerators.SystemStateType_SYSTEM_VOLUME;
                case NodeType.SystemState_Cluster:
                    return Enumerators.SystemStateType_CLUSTER;
                case NodeType.SystemState_IISMetabase:
                    return Enumerators.SystemStateType_IIS_METABASE;
            }
            return nodeType.ToString();
        }

        private string GetDisplayName(DataSourceType dataSource)
        {
            return dataSource.ToString();
        }

        public INode Create(IBrowseRequest browseRequest, string separator, ObjectEntryInfo entry)
        {
            // The name is lowercased before comparing, so any casing of "system state" is dropped
            // by returning null instead of a node.
            if (entry.spec.name.ToLower() == "system state") return null;

            // The separator is used as given, without the empty-string fallback that the BMR
            // factory applies; for example, parentId "P/", name "REGISTRY" and separator "/" give
            // "P/REGISTRY/".
            string id = parentId + entry.spec.name + separator;
            NodeType nodeType = GetNodeType(entry.spec.name);
            string displayName = GetDisplayName(nodeType);

            // The display path is the localized system-state label, and the internal path is the
            // parent id.
            string displayParent = GetDisplayName(NodeType.SystemState);
            string internalPath = parentId;

            // Special case, allow this only if the config supports it
            if (entry.spec.name == SystemStateType.SYSTEM_FILES.ToString())
            {
                if (this.agent.AgentFeatures.SupportsSystemStateSystemFiles)
                {
                    return new SystemStateSelectableItemNode(nodeType, id, displayName, entry.spec.name, displayParent, internalPath, this.agent);
                }
                else
                {
                    // Filter out the node since this agent/OS combination does not support SYSTEM_FILES backups
                    return null;
                }
            }

            // Return the Unsupported version -- this is a grey disabled read-only node
            return new SystemStateUnselectableItemNode(nodeType, id, displayName, entry.spec.name, this.agent);
        }


        /// <summary>
        /// Used for the root and for job-type data sources that the agent browse does not report;
        /// the type's enum name is both the lookup key and the internal name.
        /// </summary>
        public INode Create(DataSourceType dataSourceType)
        {
            NodeType nodeType = SystemStateNodeFactory.GetNodeType(dataSourceType.ToString());
            string displayName = GetDisplayName(nodeType);

            string displayParent = GetDisplayName(NodeType.SystemState);
            string internalPath = this.parentId;

            // Special case for the root node it has NO parent! This is root
            if (string.IsNullOrEmpty(parentId))
            {
                // The constructor rejects null, so only an empty parentId reaches this branch; the
                // root id is fixed by SystemStateBrowseTree.RootId rather than derived from
                // parentId.
                return new SystemStateContainerNode(SystemStateBrowseTree.RootId, dataSourceType.ToString(), displayName, nodeType, agent);
            }

            // ELSE we are creating a non-root node
            string id = parentId + dataSourceType + agent.GetFileSystemSeparator();
            return new SystemStateSelectableItemNode(nodeType, id, displayName, dataSourceType.ToString(), displayParent,
                internalPath, this.agent);
        }
    }
}
