using System.Collections.Generic;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.ApplicationAwareness
{
    /// <summary>
    /// Represents a browse tree for the application-aware objects of a volume image backup, such
    /// as the volumes that hold SQL Server files.
    /// </summary>
    class ApplicationAwarenessBrowseTree : AbstractBrowseTree, IObjectBrowseTree
    {
        /// <summary>
        /// With the enum name N, this gives "$N$:\".
        /// </summary>
        public static string RootId { get { return "$" + DataSourceType.ApplicationAwareness.ToString() + @"$:\"; } }

        internal ApplicationAwarenessBrowseTree(IAgentInternal agent)
            : base(agent)
        {
        }

        protected override ICollection<INode> LoadRootNodes()
        {
            ApplicationAwarenessNodeFactory factory = new ApplicationAwarenessNodeFactory(agent, string.Empty);
            return new List<INode>() { factory.Create(DataSourceType.ApplicationAwareness, NodeType.VolumeImageApplicationAwareness) };
        }

        /// <summary>
        /// The credentials are not used: application-aware objects are browsed as the agent.
        /// </summary>
        public IEnumerable<INode> GetChildNodes(string parentId, Credentials credentials)
        {
            ApplicationAwarenessNodeFactory factory = new ApplicationAwarenessNodeFactory(agent, parentId);
            ApplicationAwarenessBrowseRequest browseRequest = new ApplicationAwarenessBrowseRequest(string.Empty, PageSize);
            return this.agent.BrowseAllObjects(browseRequest, factory);
        }

        /// <summary>
        /// All children are returned, whatever the page.
        /// </summary>
        public IEnumerable<INode> GetChildNodes(string parentId, uint pageNumber, Credentials credentials)
        {
            return this.GetChildNodes(parentId, credentials);
        }
    }
}
