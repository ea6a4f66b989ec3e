/*
 * Describes a folder found in a backup catalog and loads its contents from the catalog rather than
 * from the live file system. Folder.Open calls GetChildNodes once, which hands the folder's id and
 * safeset to the owning catalog tree. Folder.OpenMore calls GetMoreNodes, which continues a paged
 * browse. It does so with a factory whose parent is this folder and which carries the folder's job
 * reference on to any child folders it creates.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    class CatalogFolder : Folder, ICatalogNode, INode
    {
        private uint safesetId;
        private DateTime? modificationTime;
        private FileSize size;
        private JobReference jobReference;

        public CatalogFolder(string id, string internalName, string displayName, string internalPath, string displayPath, 
            uint safesetId, DateTime? modificationTime, long size, JobReference jobReference, IAgentInternal agent, IContainerNode parent) :
            base (id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
            if (safesetId == 0)
                throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");
            
            if (size < 0)
                throw new ArgumentOutOfRangeException("size", "Cannot be negative.");

            // The job reference is required because GetMoreNodes builds a
            // FileSystemCatalogNodeFactory from it, and that factory throws on null.
            if (jobReference == null)
                throw new ArgumentNullException("jobReference");

            this.safesetId = safesetId;
            this.modificationTime = modificationTime;
            this.size = new FileSize(size);
            this.jobReference = jobReference;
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

        /// <summary>
        /// Tree must be a non-null ICatalogBrowseTree or this call throws.
        /// FileSystemCatalogBrowseTree sets Tree on each child it returns, which lets those
        /// children open in turn. The two-argument overload used here browses without paging.
        /// </summary>
        protected override IEnumerable<INode> GetChildNodes()
        {
            // delegate the work to the tree node
            return ((ICatalogBrowseTree)Tree).GetChildNodes(Id, safesetId);
        }

        protected override IEnumerable<INode> GetMoreNodes(More more)
        {
            // create the node factory we need to get the children
            ICatalogNodeFactory nodeFactory = new FileSystemCatalogNodeFactory(this.agent, this, this.jobReference);

            // get the catalog browse request object associated with more object
            ICatalogBrowseRequest browseRequest = (ICatalogBrowseRequest)more.BrowseRequest;

            // perform the request
            return agent.BrowseCatalog(browseRequest, nodeFactory);
        }
    }
}
