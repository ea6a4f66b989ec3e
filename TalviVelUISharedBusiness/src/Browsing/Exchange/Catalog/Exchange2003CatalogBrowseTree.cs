/*
 * Serves the Exchange 2003 catalog browse tree for one job and a non-empty set of safesets, and
 * fetches every level through the agent's BrowseAllCatalog call. Root nodes are loaded across all
 * stored safesets with an empty start location. Child nodes are fetched for one node id within one
 * safeset and are stamped with this tree, so their own expansion comes back here. Agent errors
 * during root loading are rewrapped as catalog browsing exceptions.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.Shared;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog
{
    internal class Exchange2003CatalogBrowseTree : AbstractBrowseTree, ICatalogBrowseTree
    {
        private JobReference jobReference;
        private List<uint> safesetIds;
        private ICatalogNodeFactory nodeFactory;

        internal Exchange2003CatalogBrowseTree(IAgentInternal agent, JobReference jobReference, IEnumerable<uint> safesetIds)
            : base(agent)
        {
            if (jobReference == null) throw new ArgumentNullException("jobReference");
            if (safesetIds == null) throw new ArgumentNullException("safesetIds");
            this.jobReference = jobReference;
            // The ids are copied into a new list, so later changes to the caller's sequence do not
            // reach the tree. The empty check runs on the copy.
            this.safesetIds = new List<uint>(safesetIds);
            if (this.safesetIds.Count == 0) throw new ArgumentException("At least one safeset is required.", "safesetIds");

            // This factory has no parent node and is the one used for root loading.
            nodeFactory = new Exchange2003CatalogNodeFactory(agent, null, jobReference);
        }

        public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId)
        {
            var nodeFactory = new Exchange2003CatalogNodeFactory(agent, null, jobReference);
            var browseRequestExchange2003 = new Exchange2003CatalogBrowseRequest(nodeId, PageSize, jobReference, new uint[] { safesetId });

            ICollection<INode> nodes = agent.BrowseAllCatalog(browseRequestExchange2003, nodeFactory);

            foreach (var node in nodes)
            {
                // Catalog nodes expand by casting Tree to ICatalogBrowseTree, so each returned
                // node must point back at this tree.
                node.Tree = this;
            }
            return nodes;
        }

        public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId, uint pageNumber)
        {
            // The page number is not passed on, so this returns the same full list as the
            // two-argument overload.
            return GetChildNodes(nodeId, safesetId);
        }

        protected override ICollection<INode> LoadRootNodes()
        {
            var browseRequestExchange2003 = new Exchange2003CatalogBrowseRequest(string.Empty, PageSize, jobReference, safesetIds);

            // Call the web service to load the data.
            try
            {
                return agent.BrowseAllCatalog(browseRequestExchange2003, nodeFactory);
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                var rootCause = ex.RootCause;
                const int CATALOG_DOES_NOT_EXIST_ERROR_CODE = -701;
                // A root cause with code -701 becomes CatalogNotFound, and any other agent error
                // becomes BrowseCatalogFailed. Both keep the original message and exception as the
                // inner cause.
                if ((int)rootCause.ErrorCode == CATALOG_DOES_NOT_EXIST_ERROR_CODE)
                {
                    var reasonType = CatalogBrowsingBusinessException.ReasonType.CatalogNotFound;
                    var msg = ex.Message;
                    throw new CatalogBrowsingBusinessException(reasonType, msg, ex);
                }
                else
                {
                    var reasonType = CatalogBrowsingBusinessException.ReasonType.BrowseCatalogFailed;
                    var msg = ex.Message;
                    throw new CatalogBrowsingBusinessException(reasonType, msg, ex);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
