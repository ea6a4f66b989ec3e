/*
 * Browses a file system catalog for UNC backups through the agent, using file system catalog
 * browse requests and FileSystemCatalogNodeFactory. Root nodes come from an empty start location
 * across every safeset the tree was given. Child browses are limited to one safeset per call.
 * After a child browse, each returned node has this tree attached to it. Agent BamsExceptions
 * raised while loading the root are turned into CatalogBrowsingBusinessException. The child
 * methods let the agent's exceptions through unchanged.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.Shared;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    /// <summary>
    /// An ICatalogBrowseTree implementation for Unc file system safesets. Depends on
    /// <see cref="FileSystemCatalogNodeFactory"/>.
    /// </summary>
    internal class UncFileSystemCatalogBrowseTree : AbstractBrowseTree, ICatalogBrowseTree
    {
        private JobReference jobReference;
        /// <summary>
        /// This is a copy taken at construction, so later changes to the caller's sequence are not
        /// seen here.
        /// </summary>
        private List<uint> safesetIds;
        private ICatalogNodeFactory nodeFactory;

        /// <summary>
        /// Create an UncFileSystemCatalogBrowseTree configured to use a certain jobReference,
        /// job, and set of safesetIds.
        /// </summary>
        internal UncFileSystemCatalogBrowseTree(IAgentInternal agent, JobReference jobReference, IEnumerable<uint> safesetIds)
            : base(agent)
        {
            if (jobReference == null)
            {
                throw new ArgumentNullException("jobReference");
            }

            if (safesetIds == null)
            {
                throw new ArgumentNullException("safesetIds");
            }

            this.jobReference = jobReference;
            this.safesetIds = new List<uint>(safesetIds);

            // The check runs after the copy, so an empty sequence is rejected no matter how it was
            // supplied.
            if (this.safesetIds.Count == 0)
            {
                throw new ArgumentException("At least one safeset is required.", "safesetIds");
            }

            // This factory is kept for loading the root; each child browse builds its own.
            this.nodeFactory = new FileSystemCatalogNodeFactory(agent, null, jobReference);
        }
       
        #region AbstractBrowseTree specific methods

        /// <summary>
        /// Loads the root level files/folders
        /// </summary>
        protected override ICollection<INode> LoadRootNodes()
        {
            ICatalogBrowseRequest catalogRequest = 
                new FileSystemCatalogBrowseRequest(string.Empty, this.PageSize, jobReference, safesetIds); 

            try
            {
                List<INode> nodes = new List<INode>();

                // With paging on, only the first page of root entries is fetched; with it off, all
                // of them are fetched.
                if (this.EnablePaging == true)
                {
                    nodes.AddRange(this.agent.BrowseCatalog(catalogRequest, nodeFactory));
                }
                else
                {
                    nodes.AddRange(agent.BrowseAllCatalog(catalogRequest, nodeFactory));
                }

                return nodes;
            }
            catch(TalviVel.Shared.BamsException ex)
            {
                // A missing catalog gets its own reason, so callers can tell it apart from any
                // other browse failure.
                if (ex.RootCause.ErrorCode == AgentStatusCodes.Errors.CatalogNotFound)
                {
                    throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.CatalogNotFound,
                        ex.Message, ex);
                }

                throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.BrowseCatalogFailed, 
                    ex.Message, ex);
            }
        }

        #endregion

        #region ICatalogBrowseTree implementation

        public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId)
        {
            ICatalogNodeFactory localNodeFactory = 
                new FileSystemCatalogNodeFactory(agent, null, jobReference);

            // Browses only the given safeset, not every safeset the tree was built with.
            ICatalogBrowseRequest browseRequest = 
                new FileSystemCatalogBrowseRequest(nodeId, this.PageSize, jobReference, new uint[] { safesetId });

            // This call always fetches every entry, whatever EnablePaging says; use the overload
            // with a page number for paged results.
            ICollection<INode> nodes = this.agent.BrowseAllCatalog(browseRequest, localNodeFactory);

            // Only child nodes are given the tree here; the root load above does not set it.
            foreach (INode node in nodes)
            {
                // Set the tree last to avoid confusion with notifications and when we've entered
                // the started state.
                node.Tree = this;
            }

            return nodes;
        }

        public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId, uint pageNumber)
        {
            ICatalogNodeFactory localNodeFactory =
                new FileSystemCatalogNodeFactory(agent, null, jobReference);

            ICatalogBrowseRequest browseRequest =
                new FileSystemCatalogBrowseRequest(nodeId, this.PageSize, jobReference, new uint[] { safesetId });
            
            // Selects which page BrowseCatalog returns, with PageSize items per page.
            browseRequest.PageNumber = pageNumber;

            ICollection<INode> nodes = this.agent.BrowseCatalog(browseRequest, localNodeFactory);

            foreach (INode node in nodes)
            {
                // Set the tree last to avoid confusion with notifications and when we've entered
                // the started state.
                node.Tree = this;
            }

            return nodes;
        }


        #endregion
    }
}
