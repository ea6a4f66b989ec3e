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
    /// <summary>
    /// Turns catalog safeset entries into 2007 and 2010 catalog nodes: servers, storage groups
    /// and databases.
    /// </summary>
    internal class Exchange2007CatalogNodeFactory : ICatalogNodeFactory
    {
        private IAgentInternal agent;
        private IContainerNode parent;
        private JobReference jobReference;

        public Exchange2007CatalogNodeFactory(IAgentInternal agent, IContainerNode parent, JobReference jobReference)
        {
            if (agent == null) throw new ArgumentNullException("agent");
            if (jobReference == null) throw new ArgumentNullException("jobReference");
            this.agent = agent;
            this.parent = parent;
            this.jobReference = jobReference;
        }

        public ICatalogNode Create(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
        {
            if (browseRequest == null) throw new ArgumentNullException("browseRequest");
            if (string.IsNullOrEmpty(separator)) throw new ArgumentException("Cannot be null or empty.", "separator");
            if (entry == null) throw new ArgumentNullException("entry");

            ObjectType objectType;
            try
            {
                objectType = EnumParser.Parse<ObjectType>(entry.type);
            }
            catch (Exception ex)
            {
                throw new NotSupportedException("Entry type not supported: " + entry.type, ex);
            }

            // Example: start "A" with name "B" and separator "\" gives "A\B\"; an empty start
            // gives "B\".
            string nodeId = SoapHelper.AppendSeparatorIfNotExists(
                string.IsNullOrEmpty(browseRequest.StartLocation) ? entry.spec.name : SoapHelper.AppendSeparatorIfNotExists(browseRequest.StartLocation, separator) + entry.spec.name,
                separator);
            string internalName = "*.*";
            string displayName = entry.spec.displayName;
            DateTime? modificationTime = null;
            // An unparseable entry date leaves the modification time null instead of failing the
            // whole browse.
            try { modificationTime = new AgentDateTime(entry.date).DateTime; }
            catch { }

            switch (objectType)
            {
                case ObjectType.objectExchange2007Server:
                    return new Exchange2007CatalogServerNode(nodeId, internalName, displayName, nodeId, nodeId, entry.safesetId, modificationTime, entry.size, jobReference, agent, parent);
                case ObjectType.objectExchange2007StorageGroup:
                    return new Exchange2007CatalogStorageGroupNode(nodeId, internalName, displayName, nodeId, nodeId, entry.safesetId, modificationTime, entry.size, jobReference, agent, parent);
                case ObjectType.objectExchange2007Database:
                    return new Exchange2007CatalogDatabaseNode(nodeId, internalName, displayName, nodeId, nodeId, entry.safesetId, modificationTime, entry.size, jobReference, agent, parent);
                case ObjectType.objectExchange2010Server:
                    return new Exchange2010CatalogServerNode(nodeId, internalName, displayName, nodeId, nodeId, entry.safesetId, modificationTime, entry.size, jobReference, agent, parent);
                case ObjectType.objectExchange2010Database:
                    return new Exchange2010CatalogDatabaseNode(nodeId, internalName, displayName, nodeId, nodeId, entry.safesetId, modificationTime, entry.size, jobReference, agent, parent);
                default:
                    throw new NotSupportedException("Object type not supported: " + objectType.ToString());
            }
        }

        /// <summary>
        /// Catalog browsing here is never paged, so no More node is ever built.
        /// </summary>
        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            throw new NotSupportedException();
        }
    }
}
