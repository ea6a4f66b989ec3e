/*
 * Turns catalog entries returned by the agent into Exchange 2003 catalog nodes. Create parses the
 * entry type and accepts only information-store and storage-group objects. It then builds an id by
 * appending the entry name to the request's start location. For information-store objects, the
 * number of segments in that id picks the node class. Paging nodes are not supported, which
 * matches the catalog tree's use of BrowseAllCatalog. The agent, the parent and the job given at
 * construction are handed to every node created.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog
{
    internal class Exchange2003CatalogNodeFactory : ICatalogNodeFactory
    {
        private IAgentInternal agent;
        private IContainerNode parent;
        private JobReference jobReference;

        public Exchange2003CatalogNodeFactory(IAgentInternal agent, IContainerNode parent, JobReference jobReference)
        {
            if (agent == null) throw new ArgumentNullException("agent");
            if (jobReference == null) throw new ArgumentNullException("jobReference");
            this.agent = agent;
            // The parent may be null; the catalog tree passes null for both root and child
            // loading.
            this.parent = parent;
            this.jobReference = jobReference;
        }

        /// <summary>
        /// Creates new nodes from an AgentApi SafesetEntryInfo object.
        /// </summary>
        public ICatalogNode Create(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
        {
            if (browseRequest == null) throw new ArgumentNullException("browseRequest");
            // A separator is required here because it is used both to build node ids and to count
            // their depth.
            if (string.IsNullOrEmpty(separator)) throw new ArgumentException("Cannot be null or empty.", "separator");
            if (entry == null) throw new ArgumentNullException("entry");

            ICatalogNode node;
            ObjectType objectType;
            try
            {
                // An unparseable type and a parsed but unhandled type both end as
                // NotSupportedException, so callers see one kind of failure.
                objectType = EnumParser.Parse<ObjectType>(entry.type);
            }
            catch (Exception ex)
            {
                throw new NotSupportedException("Entry type not supported: " + entry.type, ex);
            }
            switch (objectType)
            {
                case ObjectType.objectMSInfoStore:
                case ObjectType.objectExchangeStorageGroup:
                    node = CreateCatalogNode(browseRequest, separator, entry, objectType);
                    break;
                default:
                    throw new NotSupportedException("Object type not supported: " + objectType.ToString());
            }
            return node;
        }

        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            // More nodes cannot be produced, so this factory suits only unpaged catalog browsing.
            throw new NotSupportedException();
        }

        private ICatalogNode CreateCatalogNode(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry, ObjectType objectType)
        {
            var nodeId = CreateNodeId(browseRequest.StartLocation, separator, entry);
            // Every catalog node gets the wildcard as its internal name, not the entry's own name.
            var internalName = "*.*";
            var displayName = entry.spec.displayName;
            var internalPath = nodeId;
            // The display path equals the node id. The information-store cases pass nodeId
            // directly, which gives the same value.
            var displayPath = internalPath;
            DateTime? modificationTime = null;
            // A date that AgentDateTime cannot convert leaves the time null instead of failing the
            // whole node.
            try { modificationTime = new AgentDateTime(entry.date).DateTime; }
            catch { }

            switch (objectType)
            {
                case ObjectType.objectMSInfoStore:
                    {
                        // Depth is the count of separator-split segments minus one, after trailing
                        // separators are trimmed. With separator "\", "Srv\Store\" gives level 1
                        // (store node), "Srv\Store\Grp\" gives level 2 (storage group) and
                        // "Srv\Store\Grp\Box\" gives level 3 (mailbox). A single segment such as
                        // "Srv\" gives level 0 and is rejected. Each separator character counts on
                        // its own when splitting.
                        int level = nodeId.TrimEnd(separator.ToCharArray()).Split(separator.ToCharArray()).Length - 1;
                        switch (level)
                        {
                            case 1:
                                return new Exchange2003CatalogMSInfoStoreNode(nodeId, internalName, displayName, internalPath, nodeId, entry.safesetId, modificationTime, entry.size, jobReference, agent, parent);
                            case 2:
                                return new Exchange2003CatalogStorageGroupNode(nodeId, internalName, displayName, internalPath, nodeId, entry.safesetId, modificationTime, entry.size, jobReference, agent, parent);
                            case 3:
                                return new Exchange2003CatalogMailboxNode(nodeId, internalName, displayName, internalPath, nodeId, entry.safesetId, modificationTime, entry.size, jobReference, agent, parent);
                            default:
                                throw new NotSupportedException("Too many levels in exchange browsing, maximum 3 levels supported, current level: " + level);
                        }
                    }
                case ObjectType.objectExchangeStorageGroup:
                    {
                        // Storage-group objects are not split by depth and always become the
                        // generic catalog node.
                        return new Exchange2003CatalogNode(nodeId, internalName, displayName, internalPath, displayPath, entry.safesetId, modificationTime, entry.size, jobReference, agent, parent);
                    }
                default:
                    throw new NotSupportedException("Object type not supported: " + objectType.ToString());
            }
        }

        private string CreateNodeId(string startLocation, string separator, SafesetEntryInfo entry)
        {
            // With start "Srv", separator "\" and name "Store", the helper calls give
            // "Srv\Store\". With an empty start the id is just "Store\". Ids therefore always end
            // with the separator, which the depth count trims off again.
            if (!string.IsNullOrEmpty(startLocation))
            {
                return SoapHelper.AppendSeparatorIfNotExists(SoapHelper.AppendSeparatorIfNotExists(startLocation, separator) + entry.spec.name, separator);
            }
            else
            {
                return SoapHelper.AppendSeparatorIfNotExists(entry.spec.name, separator);
            }
        }
    }
}
