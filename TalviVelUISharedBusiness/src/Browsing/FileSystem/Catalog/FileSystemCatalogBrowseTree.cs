/*
 * Builds the catalog browse tree for a job's file-system backups, limited to one or more safesets.
 * LoadRootNodes browses the catalog from the empty start location and, when there is exactly one
 * safeset, appends the system-state roots. Catalog folders later call back into GetChildNodes with
 * their id and safeset. The id decides whether the request goes to the agent as a local-file
 * catalog browse or to a fresh SystemStateCatalogBrowseTree. Local-file children get this tree as
 * their Tree so they can open their own children the same way.
 */
using System;
using System.Collections.Generic;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.BusinessLogicLayer;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    class FileSystemCatalogBrowseTree : AbstractBrowseTree, ICatalogBrowseTree
    {
        private JobReference jobReference;
        private List<uint> safesetIds;
        private ICatalogNodeFactory nodeFactory;

        internal FileSystemCatalogBrowseTree(IAgentInternal agent, JobReference jobReference, IEnumerable<uint> safesetIds) : base(agent) 
        {
            if (jobReference == null)
                throw new System.ArgumentNullException("jobReference");

            if (safesetIds == null)
                throw new System.ArgumentNullException("safesetIds");
    
            this.jobReference = jobReference;
            // The ids are copied into a list, so later changes to the caller's sequence do not
            // reach the tree. The emptiness check follows the copy because the input is only an
            // IEnumerable.
            this.safesetIds = new List<uint>(safesetIds);

            if (this.safesetIds.Count == 0)
                throw new System.ArgumentException("At least one safeset is required.", "safesetIds");

            // Factory used for root loading; its null parent is passed on to each root node it
            // creates.
            nodeFactory = new FileSystemCatalogNodeFactory(agent, null, jobReference);
        }

        protected override System.Collections.Generic.ICollection<INode> LoadRootNodes()
        {
            FileSystemCatalogBrowseRequest browseRequest = new FileSystemCatalogBrowseRequest(string.Empty, this.PageSize, this.jobReference, this.safesetIds);
            
            try
            {
                List<INode> rootNodes = new List<INode>();

                // With paging on, BrowseCatalog requests a single page; otherwise BrowseAllCatalog
                // returns every entry.
                if (this.EnablePaging)
                    rootNodes.AddRange(agent.BrowseCatalog(browseRequest, nodeFactory));
                else
                    rootNodes.AddRange(agent.BrowseAllCatalog(browseRequest, nodeFactory));

                // add the System State when in the Catalog Browser (Browse Catalog)
                if (this.safesetIds.Count == 1)
                {
                    // The system-state tree is built for the single safeset and adds its root
                    // nodes after the catalog roots. With two or more safesets, no system-state
                    // roots appear.
                    SystemStateCatalogBrowseTree systemStateTree = new SystemStateCatalogBrowseTree(this.agent, this.jobReference, this.safesetIds[0]);
                    rootNodes.AddRange(systemStateTree.RootNodes);
                }

                return rootNodes;
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                // A BamsException from either browse, the system-state one included, is rethrown
                // as CatalogBrowsingBusinessException. A catalog-not-found root cause becomes
                // CatalogNotFound and anything else becomes BrowseCatalogFailed, with the original
                // kept as the inner exception.
                if(ex.RootCause.ErrorCode == ErrorCode.ID_CATALOG_NOT_FOUND)
                    throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.CatalogNotFound, ex.Message, ex);
                else
                    throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.BrowseCatalogFailed, ex.Message, ex);
            }
        }

        /// <summary>
        /// Routing is by exact string equality: only the system-state root id maps to SYSTEM_STATE,
        /// and every other id is treated as a local-file path.
        /// </summary>
        internal static DataSourceType getDataSourceType(string id)
        {
            if(id == SystemStateBrowseTree.RootId)
            {
                return DataSourceType.SYSTEM_STATE;
            }
            else
            {
                return DataSourceType.LOCAL_FILE;
            }
        }

        /// <summary>
        /// Loads all children of one node with no paging, limiting the catalog request to the given
        /// safeset even when the tree covers several.
        /// </summary>
        public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId)
        {
            DataSourceType dataSourceType = getDataSourceType(nodeId);

            switch (dataSourceType)
            {
                case DataSourceType.LOCAL_FILE:
                    ICatalogNodeFactory localFileNodeFactory = new FileSystemCatalogNodeFactory(this.agent, null, this.jobReference);
                    FileSystemCatalogBrowseRequest browseRequest = new FileSystemCatalogBrowseRequest(nodeId, this.PageSize, this.jobReference, new[] { safesetId });
                    ICollection<INode> localFileChildNodes = agent.BrowseAllCatalog(browseRequest, localFileNodeFactory);
                    foreach (INode localNode in localFileChildNodes)
                    {
                        // Setting Tree lets each returned catalog folder call back here from its
                        // own GetChildNodes, which casts Tree to ICatalogBrowseTree.
                        localNode.Tree = this;
                    }
                    return localFileChildNodes;
                case DataSourceType.SYSTEM_STATE:
                    SystemStateCatalogBrowseTree systemStateBrowseTree = new SystemStateCatalogBrowseTree(this.agent, this.jobReference, safesetId);
                    return systemStateBrowseTree.GetChildNodes(nodeId, safesetId);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Paged variant with the same routing. The local-file request is set to pageNumber and
        /// fetched with BrowseCatalog. The system-state branch ignores pageNumber and returns
        /// whatever the two-argument system-state call gives.
        /// </summary>
        public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId, uint pageNumber) 
        {
            DataSourceType dataSourceType = getDataSourceType(nodeId);

            switch (dataSourceType)
            {
                case DataSourceType.LOCAL_FILE:
                    ICatalogNodeFactory localFileNodeFactory = new FileSystemCatalogNodeFactory(this.agent, null, this.jobReference);
                    FileSystemCatalogBrowseRequest browseRequest = new FileSystemCatalogBrowseRequest(nodeId, this.PageSize, this.jobReference, new[] { safesetId });
                    browseRequest.PageNumber = pageNumber;
                    ICollection<INode> localFileChildNodes = agent.BrowseCatalog(browseRequest, localFileNodeFactory);
                    foreach (INode localNode in localFileChildNodes)
                    {
                        localNode.Tree = this;
                    }
                    return localFileChildNodes;
                case DataSourceType.SYSTEM_STATE:
                    SystemStateCatalogBrowseTree systemStateBrowseTree = new SystemStateCatalogBrowseTree(this.agent, this.jobReference, safesetId);
                    return systemStateBrowseTree.GetChildNodes(nodeId, safesetId);
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
