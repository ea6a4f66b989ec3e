using System;
using System.Collections.Generic;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.SQL.Catalog
{
    /// <summary>
    /// A read-only SQL instance data structure.
    /// This includes everything in the SQLInstance class and browses
    /// its children from the safeset catalog.
    /// </summary>
    [Serializable]
    internal class CatalogSQLInstance : SQLInstance, ICatalogNode
    {
        // received from either browse or status requests.
        private FileSize size;
        private DateTime? modificationTime;
        private uint safesetId;
        private JobReference jobReference;
        private JobType jobType;

        public CatalogSQLInstance(
            string id,
            string internalName,
            string displayName,
            string internalPath,
            string displayPath,
            uint safesetId,
            DateTime? modificationTime,
            long size,
            JobReference jobReference,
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
            // A zero safeset id would make the child browse in GetChildNodes target no safeset.
            if (safesetId == 0)
                throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");

            if (size < 0)
                throw new ArgumentOutOfRangeException("size", "Cannot be negative.");

            // Required because GetChildNodes builds its factory and request from this reference.
            if (jobReference == null)
                throw new ArgumentNullException("jobReference");

            this.safesetId = safesetId;
            this.modificationTime = modificationTime;
            this.size = new FileSize(size);
            this.jobReference = jobReference;
            this.jobType = jobType;

            // Switches on the SqlServer2012 Id and InternalPath fallbacks in SQLInstance; other
            // job types keep the default VDI data type.
            if (this.jobType == JobType.SqlServer2012)
                this.dataType = DataSourceType.SqlServer2012;
        }

        /// <summary>
        /// Safeset ID on which this object resides
        /// </summary>
        public uint SafesetId
        {
            get { return this.safesetId; }
        }

        /// <summary>
        /// The modification time of this SQL instance.
        /// </summary>
        public DateTime? ModificationTime
        {
            get { return this.modificationTime; }
        }

        /// <summary>
        /// The FileSize object represending the size of this SQL instance in bytes.
        /// </summary>
        public FileSize Size
        {
            get { return this.size; }
        }

        /// <summary>
        /// Overrides the live-agent browse. Children come from this instance's single safeset
        /// catalog, with the instance id as start location, and ignore the credentials passed to
        /// Open.
        /// </summary>
        protected override IEnumerable<INode> GetChildNodes()
        {
            // instantiate a catalog node factory
            ICatalogNodeFactory nodeFactory = new SQLCatalogNodeFactory(
                this.agent,
                this,
                this.jobReference,
                this.jobType);

            // instantiate a browse request
            SQLCatalogBrowseRequest browseRequest = new SQLCatalogBrowseRequest(
                this.id,
                PageSize,
                this.jobReference,
                new uint[] { this.safesetId },
                this.jobType);

            // browse, get nodes, and return them
            return this.agent.BrowseAllCatalog(browseRequest, nodeFactory);
        }
    } // class CatalogSQLInstance
}
