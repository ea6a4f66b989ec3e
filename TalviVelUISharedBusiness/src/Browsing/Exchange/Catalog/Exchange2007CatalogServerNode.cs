using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog
{
    /// <summary>
    /// Catalog node for a 2007 server. Its children are loaded from its own safeset.
    /// </summary>
    internal class Exchange2007CatalogServerNode : Exchange2007ServerNode, ICatalogNode
    {
        private JobReference jobReference;

        public Exchange2007CatalogServerNode(string id, string internalName, string displayName, string internalPath, string displayPath, uint safesetId, DateTime? modificationTime, long size, JobReference jobReference, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
            if (safesetId == 0) throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");
            if (size < 0) throw new ArgumentOutOfRangeException("size", "Cannot be negative.");
            if (jobReference == null) throw new ArgumentNullException("jobReference");

            this.SafesetId = safesetId;
            this.ModificationTime = modificationTime;
            this.Size = new FileSize(size);
            this.jobReference = jobReference;
        }

        protected override IEnumerable<INode> GetChildNodes()
        {
            return ((ICatalogBrowseTree)this.Tree).GetChildNodes(this.Id, this.SafesetId);
        }

        public uint SafesetId { get; private set; }

        public DateTime? ModificationTime { get; private set; }

        public FileSize Size { get; private set; }
    }
}
