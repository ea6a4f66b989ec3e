using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.SQL.Catalog
{
    /// <summary>
    /// Represents a catalog browse tree for the SQL Server safeset
    /// data type.
    /// </summary>
    [Serializable]
    internal class SQLCatalogBrowseTree : AbstractBrowseTree, ICatalogBrowseTree
    {
        JobReference jobReference;
        List<uint> safesetIds;
        ICatalogNodeFactory nodeFactory;
        JobType jobType;

        public SQLCatalogBrowseTree(IAgentInternal agent,
                                    JobReference jobReference,
                                    IEnumerable<uint> safesetIds,
                                    JobType jobType)
            : base(agent)
        {
            if (jobReference == null)
                throw new ArgumentNullException("jobReference");

            if (null == safesetIds)
                throw new ArgumentNullException("safesetIds");

            this.jobReference = jobReference;
            // Copied so later changes to the caller's sequence do not affect this tree.
            this.safesetIds = new List<uint>(safesetIds);
            this.jobType = jobType;  // store job type for serialization

            // Checked after copying because an IEnumerable can only be counted once it is
            // materialized; a root browse needs at least one safeset.
            if (this.safesetIds.Count == 0)
                throw new ArgumentException("At least one safeset is required.", "safesetIds");

            // Root nodes get a null parent from this factory.
            this.nodeFactory = new SQLCatalogNodeFactory(agent, /*parent node*/ null, jobReference, this.jobType);
        }

        #region AbstractBrowseTree Members
        /// <summary>
        /// Load the root of the entire tree, which in the context
        /// of catalog browsing equals the safeset having this SQL Server data type.
        /// </summary>
        protected override ICollection<INode> LoadRootNodes()
        {
            // create browse request
            SQLCatalogBrowseRequest request =
                new SQLCatalogBrowseRequest(string.Empty,
                                            PageSize,
                                            this.jobReference,
                                            this.safesetIds,
                                            this.jobType);

            // perform browse and return the nodes
            try
            {
                // create node factory and return nodes
                return EnablePaging
                    ? this.agent.BrowseCatalog(request, this.nodeFactory)
                    : this.agent.BrowseAllCatalog(request, this.nodeFactory);
            }
            catch (TalviVel.Shared.BamsException bex)
            {
                // determine the exception to be thrown
                switch (bex.RootCause.ErrorCode)
                {
                    // An unknown catalog gets its own reason, so the UI can tell a missing catalog
                    // apart from other browse failures.
                    case TalviVel.Shared.BamsExceptionErrorCode.CLOUDAGENT_E_UNKNOWN_CATALOG:
                        throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.CatalogNotFound, bex.Message, bex);

                    default:
                        // Every other agent error is reported as a general browse failure, with
                        // the original exception kept as the inner exception.
                        throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.BrowseCatalogFailed, bex.Message, bex);
                }
            }
            catch (Exception brex)
            {
                // Rethrowing this way resets the stack trace.
                throw brex;
            }
        } // LoadRootNodes()
        #endregion // AbstractBrowseTree Members


        /// <summary>
        /// Get all child nodes of a parent node.
        /// </summary>
        /// <param name="nodeId">The parent node ID.</param>
        /// <param name="safesetId">The safeset ID in which to browse.</param>
        /// <returns>A collection of nodes which are the child nodes at the level of the input nodeId.</returns>
        public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId)
        {
            // instantiate the node factory with the job
            ICatalogNodeFactory nodeFactory = new SQLCatalogNodeFactory(this.agent, null, this.jobReference,this.jobType);

            // instantiate the browse request
            SQLCatalogBrowseRequest browseRequest = new SQLCatalogBrowseRequest(nodeId, PageSize, this.jobReference, new uint[] { safesetId }, this.jobType);

            // browse, store, and return
            IEnumerable<INode> nodes = this.agent.BrowseAllCatalog(browseRequest, nodeFactory);
            // Fetches every page; the overload below fetches one page only.
            return nodes;
        }

        /// <summary>
        /// Get one page of the child nodes of a parent node.
        /// </summary>
        /// <param name="nodeId">The parent node ID.</param>
        /// <param name="pageNumber">The page number for which to request.</param>
        /// <param name="safesetId">The safeset ID in which to browse.</param>
        /// <returns>A collection of nodes which are the child nodes at the level of the input nodeId.</returns>
        public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId, uint pageNumber)
        {
            // instantiate the node factory with the job
            ICatalogNodeFactory nodeFactory = new SQLCatalogNodeFactory(this.agent, null, this.jobReference,this.jobType);

            // instantiate the browse request
            SQLCatalogBrowseRequest browseRequest = new SQLCatalogBrowseRequest(nodeId, PageSize, this.jobReference, new uint[] { safesetId }, this.jobType);

            // here we want to specify the page
            browseRequest.PageNumber = pageNumber;

            // browse, store, and return
            IEnumerable<INode> nodes = this.agent.BrowseCatalog(browseRequest, nodeFactory);
            return nodes;
        }

    }
}
