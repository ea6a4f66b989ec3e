using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Resources;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Browsing.ApplicationAwareness
{
    /// <summary>
    /// Builds the application awareness root and, from the agent's entries, the SQL Server volume
    /// nodes under it.
    /// </summary>
    internal class ApplicationAwarenessNodeFactory : INodeFactory
    {
        private IAgentInternal agent;
        private string parentId;

        public ApplicationAwarenessNodeFactory(IAgentInternal agent, string parentId)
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
        /// Only SQL Server entries are accepted. The entry's name lists the volumes that hold the
        /// SQL Server files and becomes the display path.
        /// </summary>
        public INode Create(IBrowseRequest browseRequest, string separator, ObjectEntryInfo entry)
        {
            if (browseRequest == null)
            {
                throw new ArgumentNullException("browseRequest");
            }
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            ObjectType objectType;
            try
            {
                objectType = EnumParser.Parse<ObjectType>(entry.type);
            }
            catch (Exception ex)
            {
                throw new NotSupportedException("Entry type not supported: " + entry.type, ex);
            }

            if (objectType != ObjectType.orAppAwareSQLServer)
            {
                throw new NotSupportedException("Object type not supported: " + objectType.ToString());
            }

            string id = parentId + entry.spec.name + separator;
            string displayName = String.Format("{0} ({1})", Enumerators.ApplicationAwarenessNodeType_SQL, entry.spec.name);
            return new ApplicationAwarenessSqlVolumesNode(id, entry.spec.name, displayName, parentId, entry.spec.name, agent);
        }

        /// <summary>
        /// Advances the request to the next page; the More node carries it.
        /// </summary>
        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            browseRequest.IncrementPageNumber();
            return new More(parentId + position.separator, agent, null, browseRequest);
        }

        /// <summary>
        /// Builds the application awareness root, the only node made without a browse entry.
        /// </summary>
        public INode Create(DataSourceType dataSourceType, NodeType nodeType)
        {
            if (nodeType != NodeType.VolumeImageApplicationAwareness)
            {
                throw new NotSupportedException("Node type not supported: " + nodeType.ToString());
            }

            string displayName = Enumerators.DataSourceType_APPLICATIONAWARENESS;
            return new ApplicationAwarenessContainerNode(ApplicationAwarenessBrowseTree.RootId, displayName,
                DataSourceType.ApplicationAwareness.ToString(), displayName, ApplicationAwarenessBrowseTree.RootId, agent);
        }
    }
}
