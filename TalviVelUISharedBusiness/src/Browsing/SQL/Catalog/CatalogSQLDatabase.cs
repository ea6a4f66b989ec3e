using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.SQL.Catalog
{
    /// <summary>
    /// This is a data structure that describes a catalog SQL database object.
    /// </summary>
    [Serializable]
    internal class CatalogSQLDatabase : SQLDatabase, ICatalogNode
    {
        // received from either browse or status requests.
        private FileSize size;
        private DateTime? modificationTime;
        private uint safesetId;
        /// <summary>
        /// Internal so code in this assembly can tell which job type the database was browsed
        /// under.
        /// </summary>
        internal JobType jobType;

        public CatalogSQLDatabase(
            string id,
            string internalName,
            string displayName,
            string internalPath,
            string displayPath,
            uint safesetId,
            DateTime? modificationTime,
            long size,
            IAgentInternal agent,
            IContainerNode parent,
            JobType jobType)
            : base(
               id,
               internalName,
               displayName,
               internalPath,
               displayPath,
               agent,
               parent)
        {
            // Same argument rules as CatalogSQLDatabaseIncomplete: safeset id must be nonzero and
            // size must not be negative.
            if (safesetId == 0)
                throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");

            if (size < 0)
                throw new ArgumentOutOfRangeException("size", "Cannot be negative.");

            this.safesetId = safesetId;
            this.modificationTime = modificationTime;
            // The size is wrapped once here; Size returns this same FileSize every time.
            this.size = new FileSize(size);
            this.jobType = jobType;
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
    } // class CatalogSQLDatabase
}
