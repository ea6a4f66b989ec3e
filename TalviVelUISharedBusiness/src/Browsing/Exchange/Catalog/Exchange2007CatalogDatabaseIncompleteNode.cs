/*
 * Represents an Exchange 2007 database in a catalog whose backup is marked incomplete by its icon
 * and node type. It stores the safeset, an optional modification time and the size, and it can be
 * serialized.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog
{
    [Serializable]
    internal class Exchange2007CatalogDatabaseIncompleteNode : AbstractNode, ICatalogNode
    {
        private JobReference jobReference;

        public uint SafesetId { get; private set; }

        public DateTime? ModificationTime { get; private set; }

        public FileSize Size { get; private set; }

        public Exchange2007CatalogDatabaseIncompleteNode(string id, string internalName, string displayName, string internalPath, string displayPath, uint safesetId, DateTime? modificationTime, long size, JobReference jobReference, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
            // The same checks apply as for the complete database node: non-zero safeset,
            // non-negative size and a required job.
            if (safesetId == 0) throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");
            if (size < 0) throw new ArgumentOutOfRangeException("size", "Cannot be negative.");
            if (jobReference == null) throw new ArgumentNullException("jobReference");

            this.SafesetId = safesetId;
            this.ModificationTime = modificationTime;
            // The size becomes a FileSize only after the negative check has passed.
            this.Size = new FileSize(size);
            this.jobReference = jobReference;
        }

        /// <summary>
        /// The icon and node type let the user interface tell this node apart from a complete
        /// database.
        /// </summary>
        public override IconType IconType
        {
            get { return IconType.Exchange2007DatabaseIncomplete; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Exchange2007DatabaseIncomplete; }
        }
    }
}
