using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Browsing.Vsphere
{
    [Serializable]
    internal class VsphereNodeFactory : INodeFactory
    {
        /// <summary>
        /// Used by every node the factory builds.
        /// </summary>
        private IAgentInternal agent;
        /// <summary>
        /// Becomes the parent of every node and More placeholder created here; it may be null.
        /// </summary>
        private IContainerNode parent;

        internal VsphereNodeFactory(IAgentInternal agent, IContainerNode parent)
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

        /// <summary>
        /// Builds one node from an agent entry. The entry's type string picks the node class, and
        /// its spec supplies the name and display name.
        /// </summary>
        public INode Create(IBrowseRequest browseRequest, string separator, ObjectEntryInfo entry)
        {
            if (browseRequest == null)
            {
                throw new ArgumentNullException("browseRequest");
            }
            if (separator == null)
            {
                throw new ArgumentException("separator");
            }
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            // An empty separator falls back to a backslash, because CreateNodeId needs a non-empty
            // separator.
            if (separator == System.String.Empty)
            {
                separator = "\\";
            }

            // For example, start location "a", separator "\" and name "b" give the id "a\b\".
            string id = this.CreateNodeId(browseRequest.StartLocation, separator, entry.spec.name);
            string internalName = entry.spec.name;
            string displayName = entry.spec.displayName;

            INode node;
            ObjectType entryType;
            try
            {
                // A type string that does not parse is reported as NotSupportedException carrying
                // the raw string.
                entryType = EnumParser.Parse<ObjectType>(entry.type);
            }
            catch (Exception e)
            {
                throw new System.NotSupportedException("Entry type not supported: " + entry.type, e);
            }
            switch (entryType)
            {
                case ObjectType.AabStorageNode:
                    // A server node gets "*" as its internal name and its own id as its internal
                    // path.
                    node = new VsphereVMServerNode(id, "*", displayName, id, "", this.agent, this.parent);
                    break;

                case ObjectType.AabStorageObject:
                    // VM and template nodes keep the request's start location as their internal
                    // path rather than their own id.
                    node = new VsphereVMNode(id, internalName, displayName, browseRequest.StartLocation, "", this.agent, this.parent);
                    break;

                case ObjectType.AabStorageTemplateObject:
                    node = new VsphereVMTemplateNode(id, internalName, displayName, browseRequest.StartLocation, "", this.agent, this.parent);
                    break;

                default:
                    throw new NotSupportedException("Object type not supported: " + entryType);
            }
            return node;
        }

        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            if (browseRequest == null)
            {
                throw new ArgumentNullException("browseRequest");
            }
            if (position == null)
            {
                throw new ArgumentNullException("position");
            }
            // Uses the separator from the position, not one passed to Create, and builds the id
            // with the separator standing in for a name.
            string id = CreateMoreNodeId(browseRequest.StartLocation, position.separator);
            // Mutates the caller's request in place: its page number moves on before the More node
            // stores it, so the placeholder carries the request for the next page.
            browseRequest.IncrementPageNumber();
            return new More(id, this.agent, this.parent, browseRequest);
        }

        // The separator must not be null or empty.
        private string CreateNodeId(string startLocation, string separator, string name)
        {
            // Joins the parts so the id ends in exactly one separator. For example, "" with "x"
            // gives "x\", and "a\" with "x" gives "a\x\".
            string id = startLocation;
            if ((id != System.String.Empty) && (id.EndsWith(separator) == false))
            {
                id += separator;
            }
            id += name;
            if (id.EndsWith(separator) == false)
            {
                id += separator;
            }
            return id;
        }

        // The separator must not be null or empty.
        private string CreateMoreNodeId(string startLocation, string separator)
        {
            // Traced: start "a" becomes "a" plus the separator, then the separator is appended as
            // the name, giving "a" followed by two separators. An empty start gives a single
            // separator.
            string id = CreateNodeId(startLocation, separator, separator);
            return id;
        }
    }
}
