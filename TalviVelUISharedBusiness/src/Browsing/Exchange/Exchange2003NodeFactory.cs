/*
 * Turns the object entries an agent returns while browsing Exchange 2003 data into tree nodes, and
 * picks the node class from how deep the entry sits. Create builds an Id by joining the request's
 * start location and the entry name, counts the separator-delimited segments in that Id, and maps
 * levels 1 to 4 to server, information store, storage group and mailbox nodes. Any entry whose
 * type is not Container, or whose Id is too shallow or too deep, is rejected with
 * NotSupportedException. Every node it makes gets the same agent and the same parent, both
 * supplied to the constructor.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    [Serializable]
    internal class Exchange2003NodeFactory : INodeFactory
    {
        private IAgentInternal agent;
        /// <summary>
        /// Passed unchanged as the parent of every node this factory creates; it may be null.
        /// </summary>
        private IContainerNode parent;

        internal Exchange2003NodeFactory(IAgentInternal agent, IContainerNode parent)
        {
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            this.agent = agent;
            this.parent = parent;
        }

        public INode Create(DataSourceType dataSourceType, NodeType nodeType)
        {
            throw new NotImplementedException();
        }

        public INode Create(IBrowseRequest browseRequest, string separator, ObjectEntryInfo entry)
        {
            if(browseRequest == null)
            {
                throw new ArgumentNullException("browseRequest");
            }

            if(separator == null)
            {
                throw new ArgumentException("separator");
            }

            if(entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            // An empty separator falls back to a backslash, so later splitting never works on an
            // empty character set.
            if(separator == string.Empty)
            {
                separator = @"\";
            }

            // For example, start location "A\" and entry name "B" give "A\B\".
            string nodeId = this.CreateNodeId(browseRequest.StartLocation, separator, entry.spec.name);
            string displayName = entry.spec.displayName;
            INode node;

            ObjectType itemType;
            // Any failure to map the entry's type string onto ObjectType is reported as
            // NotSupportedException, with the original exception as the inner exception.
            try
            {
                itemType = EnumParser.Parse<ObjectType>(entry.type);
            }
            catch (Exception ex)
            {
                throw new NotSupportedException("Entry type not supported: " + entry.type, ex);
            }

            if(itemType == ObjectType.Container)
            {
                // Trailing separators are trimmed before splitting so that the closing separator
                // does not add an empty segment. "A\B\" trims to "A\B", splits into 2 parts and
                // gives level 1. A lone "A\" gives level 0 and goes to the default branch. Each
                // character of the separator is a split point on its own.
                int level = nodeId.TrimEnd(separator.ToCharArray()).Split(separator.ToCharArray()).Length - 1;

                switch (level)
                {
                    case 1:
                        // Only the level 1 node gets the Id as its display path; the deeper levels
                        // below get an empty one.
                        node = new Exchange2003Node(nodeId, "*.*", displayName, nodeId, nodeId, this.agent, this.parent);
                        break;

                    case 2:
                        node = new Exchange2003MSInfoStoreNode(nodeId, "*.*", displayName, nodeId, string.Empty, this.agent, this.parent);
                        break;

                    case 3:
                        node = new Exchange2003StorageGroupNode(nodeId, "*.*", displayName, nodeId, string.Empty, this.agent, this.parent);
                        break;

                    case 4:
                        node = new Exchange2003MailBoxNode(nodeId, "*.*", displayName, nodeId, string.Empty, this.agent, this.parent);
                        break;

                    // Covers level 0 as well as anything above 4.
                    default:
                        throw new NotSupportedException("Too many levels in exchange browsing, maximum 4 levels supported, current level: " + level);
                }
            }
            else
            {
                throw new NotSupportedException("Object type not supported: " + itemType.ToString());
            }

            return node;
        }

        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            throw new NotImplementedException();
        }

        #region Private Methods

        /// <summary>
        /// Returns a node Id based on an entry name and a start location. The start location and
        /// the entry name are joined with a separator, and the result always ends with a separator.
        /// </summary>
        private string CreateNodeId(string startLocation, string separator, string name)
        {
            string nodeId = startLocation;

            // An empty start location gets no leading separator, so root entries begin with the
            // bare name.
            if(nodeId != string.Empty && (!nodeId.EndsWith(separator)))
            {
                nodeId += separator;
            }

            nodeId += name;

            // Keeps the invariant that every Id ends with the separator, which the level count
            // above and later child browses rely on.
            if(!nodeId.EndsWith(separator))
            {
                nodeId += separator;
            }

            return nodeId;
        }

        #endregion
    }
}
