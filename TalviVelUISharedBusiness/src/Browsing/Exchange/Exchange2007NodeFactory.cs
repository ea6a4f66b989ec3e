/*
 * Builds Exchange 2007 object-browse nodes from agent entries. Create parses the entry type,
 * builds an id from the request's start location and the entry name, and makes a server,
 * storage-group or database node. CreateMore makes a paging node that advances the same request to
 * its next page. The agent and the optional parent are passed to every node.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    [Serializable]
    internal class Exchange2007NodeFactory : INodeFactory
    {
        private IAgentInternal agent;
        private IContainerNode parent;

        internal Exchange2007NodeFactory(IAgentInternal agent, IContainerNode parent)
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
            // A null separator is rejected, but an empty one is allowed and defaults to a
            // backslash below.
            if (separator == null) throw new ArgumentException("separator");
            if (entry == null) throw new ArgumentNullException("entry");
            if (separator == string.Empty) separator = "\\";

            string nodeId = CreateNodeId(browseRequest.StartLocation, separator, entry.spec.name);
            string internalName = entry.spec.name;
            var displayName = entry.spec.displayName;

            INode node;

            ObjectType objectType;
            try
            {
                // Types that fail to parse, and parsed types not handled in the switch, both
                // surface as NotSupportedException.
                objectType = EnumParser.Parse<ObjectType>(entry.type);
            }
            catch (Exception ex)
            {
                throw new NotSupportedException("Entry type not supported: " + entry.type, ex);
            }
            switch (objectType)
            {
                case ObjectType.objectExchange2007Server:
                    // For servers, the id is first adjusted by the shim using the display name.
                    // The adjusted id is then used as both the node id and the internal path.
                    nodeId = Shim.FixExchange2007ServerStartLocation(nodeId, displayName);
                    // Every node here uses the wildcard as its internal name and an empty display
                    // path.
                    node = new Exchange2007ServerNode(nodeId, "*.*", displayName, nodeId, "", agent, parent);
                    break;
                case ObjectType.objectExchange2007StorageGroup:
                    node = new Exchange2007StorageGroupNode(nodeId, "*.*", displayName, nodeId, "", agent, parent);
                    break;
                case ObjectType.objectExchange2007Database:
                    node = new Exchange2007DatabaseNode(nodeId, "*.*", displayName, nodeId, "", agent, parent);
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

            // The id depends only on the start location, so it does not change when the page
            // number is incremented afterwards. position.separator is used without the
            // empty-to-backslash default that Create applies.
            string nodeId = CreateMoreNodeId(browseRequest.StartLocation, position.separator);
            // The request object passed in is advanced and then handed to More, so the caller's
            // request also moves to the next page.
            browseRequest.IncrementPageNumber();
            return new More(nodeId, agent, parent, browseRequest);
        }

        private string CreateNodeId(string startLocation, string separator, string name)
        {
            string nodeId = startLocation;
            // With separator "\": start "" and name "Srv" give "Srv\"; start "Srv" and name "Sg"
            // give "Srv\Sg\"; start "Srv\" gets no second separator before the name.
            if (nodeId != string.Empty && !nodeId.EndsWith(separator)) nodeId += separator;
            nodeId += name;
            if (!nodeId.EndsWith(separator)) nodeId += separator;
            return nodeId;
        }

        private string CreateMoreNodeId(string startLocation, string separator)
        {
            // Passing the separator as the name gives, for start "Srv", "Srv\" followed by "\",
            // that is "Srv\\". For an empty start the result is "\". The doubled separator keeps a
            // paging id apart from any real child id.
            return CreateNodeId(startLocation, separator, separator); //returns start location + separator + separator
        }
    }
}
