/*
 * Builds Exchange 2010 object-browse nodes from agent entries. Create parses the entry type,
 * appends the entry name to the start location to form an id, and makes a server or database node.
 * CreateMore makes a paging node that advances the same request to its next page. Every node
 * shares the agent and the optional parent given at construction.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    [Serializable]
    internal class Exchange2010NodeFactory : INodeFactory
    {
        private IAgentInternal agent;
        private IContainerNode parent;

        internal Exchange2010NodeFactory(IAgentInternal agent, IContainerNode parent)
        {
            if (agent == null) throw new ArgumentNullException("agent");
            this.agent = agent;
            this.parent = parent;
        }

        public INode Create(DataSourceType dataSourceType, NodeType nodeType)
        {
            throw new NotSupportedException();
        }

        public INode Create(IBrowseRequest browseRequest, string separator, ObjectEntryInfo entry)
        {
            if (browseRequest == null) throw new ArgumentNullException("browseRequest");
            if (separator == null) throw new ArgumentException("separator");
            if (entry == null) throw new ArgumentNullException("entry");
            // An empty separator becomes a backslash; a null one was already rejected just above.
            if (separator == string.Empty) separator = "\\";

            string nodeId = CreateNodeId(browseRequest.StartLocation, separator, entry.spec.name);
            var internalName = entry.spec.name;
            var displayName = entry.spec.displayName;

            INode node;

            ObjectType objectType;
            try
            {
                // An unparseable type and any type other than server or database both end as
                // NotSupportedException.
                objectType = EnumParser.Parse<ObjectType>(entry.type);
            }
            catch (Exception ex)
            {
                throw new NotSupportedException("Entry type not supported: " + entry.type, ex);
            }
            switch (objectType)
            {
                case ObjectType.objectExchange2010Server:
                    // The server id passes through the same shim adjustment as in the Exchange
                    // 2007 factory. The adjusted id also serves as the internal path.
                    nodeId = Shim.FixExchange2007ServerStartLocation(nodeId, displayName);
                    node = new Exchange2010ServerNode(nodeId, "*.*", displayName, nodeId, "", agent, parent);
                    break;
                case ObjectType.objectExchange2010Database:
                    // Unlike servers, a database keeps its entry name as the internal name. Its
                    // internal path is the request's start location: with start "Srv\" and name
                    // "Db1", the id is "Srv\Db1\" but the internal path stays "Srv\".
                    node = new Exchange2010DatabaseNode(nodeId, internalName, displayName, browseRequest.StartLocation, "", agent, parent);
                    break;
                default:
                    throw new NotSupportedException("Object type not supported: " + objectType.ToString());
            }
            return node;
        }

        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            if (browseRequest == null) throw new ArgumentNullException("browseRequest");
            if (position == null) throw new ArgumentNullException("position");

            string nodeId = CreateMoreNodeId(browseRequest.StartLocation, position.separator);
            // The request passed in is incremented before being handed to More, so the caller's
            // request also points at the next page.
            browseRequest.IncrementPageNumber();
            return new More(nodeId, agent, parent, browseRequest);
        }

        private string CreateNodeId(string startLocation, string separator, string name)
        {
            // With separator "\": start "" and name "Srv" give "Srv\"; start "Srv" and name "Db"
            // give "Srv\Db\". A trailing separator on the start location is not doubled.
            string nodeId = startLocation;
            if (nodeId != string.Empty && !nodeId.EndsWith(separator)) nodeId += separator;
            nodeId += name;
            if (!nodeId.EndsWith(separator)) nodeId += separator;
            return nodeId;
        }

        private string CreateMoreNodeId(string startLocation, string separator)
        {
            // For start "Srv" this yields "Srv\\", and for an empty start it yields "\". An id
            // ending in two separators is kept apart from real child ids.
            return CreateNodeId(startLocation, separator, separator); //returns start location + separator + separator
        }
    }
}
