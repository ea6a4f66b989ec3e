using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.SQL.Catalog
{
    /// <summary>
    /// This is a data structure that describes an incomplete catalog SQL database object.
    /// </summary>
    [Serializable]
    internal class CatalogSQLDatabaseIncomplete : AbstractNode, ICatalogNode
    {
        // received from either browse or status requests.
        private FileSize size;
        /// <summary>
        /// Null when the agent's date could not be parsed.
        /// </summary>
        private DateTime? modificationTime;
        private uint safesetId;

        public CatalogSQLDatabaseIncomplete(
            string id,
            string internalName,
            string displayName,
            string internalPath,
            string displayPath,
            uint safesetId,
            DateTime? modificationTime,
            long size,
            IAgentInternal agent,
            IContainerNode parent)
            : base(
               id,
               internalName,
               displayName,
               internalPath,
               displayPath,
               agent,
               parent)
        {
            // Zero is rejected as a safeset id, so every node of this type points at a real
            // safeset.
            if (safesetId == 0)
                throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");

            // Sizes are byte counts, so a negative value is refused before it reaches FileSize.
            if (size < 0)
                throw new ArgumentOutOfRangeException("size", "Cannot be negative.");

            this.safesetId = safesetId;
            this.modificationTime = modificationTime;
            this.size = new FileSize(size);
        }

        /// <summary>
        /// Safeset ID on which this object resides
        /// </summary>
        public uint SafesetId
        {
            get { return this.safesetId; }
        }

        /// <summary>
        /// The FileSize object represending the size of this SQL database in bytes.
        /// </summary>
        public FileSize Size
        {
            get { return this.size; }
        }

        /// <summary>
        /// The modification time of this SQL database.
        /// </summary>
        public DateTime? ModificationTime
        {
            get { return this.modificationTime; }
        }

        /// <summary>
        /// Returns enumeration node type for this node
        /// </summary>
        public override NodeType NodeType
        {
            get { return NodeType.SqlDatabaseIncomplete; }
        }

        /// <summary>
        /// Returns the IconType for this node
        /// </summary>
        public override IconType IconType
        {
            get { return IconType.SqlDatabaseIncomplete; }
        }
    }
}
