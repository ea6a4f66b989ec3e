using System;
using System.Collections.Generic;
using System.Linq;

using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing.FileSystem;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    /// <summary>
    /// Two-level tree: one system state root, and below it the components reported by the agent
    /// plus the extra local-file data sources.
    /// </summary>
    internal class SystemStateBrowseTree : AbstractBrowseTree, IObjectBrowseTree
    {
        internal SystemStateBrowseTree(IAgentInternal agent)
            : base(agent)
        {
        }

        /// <summary>
        /// For example, this gives "$SystemState$:\", given that the enum name is SystemState.
        /// </summary>
        public static string RootId
        {
            get
            {
                return "$" + DataSourceType.SystemState + "$:\\";
            }
        }

        protected override ICollection<INode> LoadRootNodes()
        {
            // An empty parent id makes the factory build the root container rather than an item.
            SystemStateNodeFactory nodeFactory = new SystemStateNodeFactory(this.agent, string.Empty);
            List<INode> roots = new List<INode>(new[] { nodeFactory.Create(DataSourceType.SystemState) });
            return roots;
        }

        public IEnumerable<INode> GetChildNodes(string parentId, Credentials credentials)
        {
            // Only the empty id or the root id is accepted, because system state has a single
            // level of children.
            if (parentId != string.Empty && parentId != SystemStateBrowseTree.RootId)
            {
                throw new ArgumentOutOfRangeException("parentId");
            }

            List<INode> childNodes = new List<INode>();
            SystemStateNodeFactory nodeFactory = new SystemStateNodeFactory(this.agent, parentId);

            // There is no path below the Root for SystemState.
            SystemStateBrowseRequest browseRequest = new SystemStateBrowseRequest(
                string.Empty, this.PageSize);
            // The whole list is always fetched, so paging never applies here.
            ICollection<INode> items = this.agent.BrowseAllObjects(browseRequest, nodeFactory);

            // Add System Files
            // The Node is added if it is actually defined on the underlying System
            INode systemFiles = items.FirstOrDefault(n => n.InternalName == SystemStateType.SYSTEM_FILES.ToString());
            // System files go first when present; the remaining items keep the order the agent
            // returned them in.
            if (systemFiles != null) childNodes.Add(systemFiles);

            // Add all other system state nodes. Items like Cluster, SystemVolume are conditionally supported, so the BROWSE response
            // may or may not have these for a given agent.
            childNodes.AddRange(items.Where(n => n.InternalName != SystemStateType.SYSTEM_FILES.ToString()));

            // Items not backed by agents but still required
            // Get the list of local job type defined system states, and add these
            foreach (DataSource datasource in this.agent.LoadJobTypeInfos().First(j => j.Type == JobType.LocalFile).DataSources)

               if (datasource.dataSourceType != DataSourceType.File && datasource.dataSourceType != DataSourceType.BareMetalRestore && datasource.dataSourceType != DataSourceType.SystemState)       
                    {
                        // Local-file data sources other than files, bare-metal restore and system
                        // state become selectable system state items.
                        INode dataSourceNode = nodeFactory.Create(datasource.dataSourceType);
                        childNodes.Add(dataSourceNode);
                    }

            return childNodes;
         }
        


        /// <summary>
        /// The page number is ignored, so every page returns the full child list.
        /// </summary>
        public IEnumerable<INode> GetChildNodes(string parentId, uint pageNumber, Credentials credentials)
        {
            return GetChildNodes(parentId, credentials);
        }
    }
}
