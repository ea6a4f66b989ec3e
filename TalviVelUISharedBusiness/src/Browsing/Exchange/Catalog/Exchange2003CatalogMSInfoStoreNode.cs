/*
 * Represents an Exchange 2003 catalog entry that the catalog factory creates for an
 * information-store object whose id has two segments. It carries the safeset, modification time
 * and size of the backed-up item. Expansion is delegated to the owning catalog tree, using this
 * node's id and safeset.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog
{
    internal class Exchange2003CatalogMSInfoStoreNode : Exchange2003Node, ICatalogNode
    {
        private uint safesetId;
        private DateTime? modificationTime;
        private FileSize size;
        private JobReference jobReference;

        public Exchange2003CatalogMSInfoStoreNode(string id, string internalName, string displayName, string internalPath, string displayPath, uint safesetId, DateTime? modificationTime, long size, JobReference jobReference, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
            // Each catalog node must name a real safeset, because its children are looked up in
            // that safeset.
            if (safesetId == 0) throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");
            if (size < 0) throw new ArgumentOutOfRangeException("size", "Cannot be negative.");
            if (jobReference == null) throw new ArgumentNullException("jobReference");

            this.safesetId = safesetId;
            this.modificationTime = modificationTime;
            // The size is wrapped only after the negative check, so the stored FileSize never
            // holds a value below zero.
            this.size = new FileSize(size);
            this.jobReference = jobReference;
        }

        protected override System.Collections.Generic.IEnumerable<INode> GetChildNodes()
        {
            // Tree must be an ICatalogBrowseTree, as set by the catalog tree's GetChildNodes.
            // Reusing this node's safeset keeps the children in the same backup as their parent.
            return ((ICatalogBrowseTree)this.Tree).GetChildNodes(this.Id, safesetId);
        }

        public uint SafesetId
        {
            get { return safesetId; }
        }

        public DateTime? ModificationTime
        {
            get { return modificationTime; }
        }

        public FileSize Size
        {
            get { return size; }
        }
    }
}
