/*
 * Represents a complete Exchange 2007 database in a catalog that the user can select. It stores
 * the safeset, an optional modification time and the size, and it reports its own icon and node
 * type. The selection flag is the only state that can change after construction.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog
{
    internal class Exchange2007CatalogDatabaseNode : AbstractNode, ISelectableNode, ICatalogNode
    {
        private JobReference jobReference;

        /// <summary>
        /// Selected is a plain settable flag exposed through ISelectableNode; nothing in this class
        /// changes it.
        /// </summary>
        public bool Selected { get; set; }

        public uint SafesetId { get; private set; }

        public DateTime? ModificationTime { get; private set; }

        public FileSize Size { get; private set; }

        public Exchange2007CatalogDatabaseNode(string id, string internalName, string displayName, string internalPath, string displayPath, uint safesetId, DateTime? modificationTime, long size, JobReference jobReference, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
            // Construction fails on a zero safeset, a negative size or a missing job.
            if (safesetId == 0) throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");
            if (size < 0) throw new ArgumentOutOfRangeException("size", "Cannot be negative.");
            if (jobReference == null) throw new ArgumentNullException("jobReference");

            this.SafesetId = safesetId;
            this.ModificationTime = modificationTime;
            // The size is wrapped in FileSize only after validation, so it is never negative.
            this.Size = new FileSize(size);
            this.jobReference = jobReference;
        }

        public override IconType IconType
        {
            get { return IconType.Exchange2007Database; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Exchange2007Database; }
        }
    }
}
