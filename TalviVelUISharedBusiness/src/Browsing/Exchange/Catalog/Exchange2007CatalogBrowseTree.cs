using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog
{
    /// <summary>
    /// Catalog tree for 2007 restore browsing. It needs at least one safeset, and children are
    /// always loaded in full.
    /// </summary>
    internal class Exchange2007CatalogBrowseTree : AbstractBrowseTree, ICatalogBrowseTree
    {
        private const int CATALOG_DOES_NOT_EXIST_ERROR_CODE = -701;
        private JobReference jobReference;
        private List<uint> safesetIds;

        internal Exchange2007CatalogBrowseTree(IAgentInternal agent, JobReference jobReference, IEnumerable<uint> safesetIds)
            : base(agent)
        {
            if (jobReference == null) throw new ArgumentNullException("jobReference");
            if (safesetIds == null) throw new ArgumentNullException("safesetIds");
            this.jobReference = jobReference;
            this.safesetIds = new List<uint>(safesetIds);
            if (this.safesetIds.Count == 0) throw new ArgumentException("At least one safeset is required.", "safesetIds");
        }

        public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId)
        {
            // Children are browsed within the one safeset of the expanded node.
            var browseRequest = new Exchange2007CatalogBrowseRequest(nodeId, PageSize, jobReference, new uint[] { safesetId });
            ICollection<INode> nodes = agent.BrowseAllCatalog(browseRequest, new Exchange2007CatalogNodeFactory(agent, null, jobReference));

            foreach (var node in nodes)
            {
                node.Tree = this;
            }
            return nodes;
        }

        /// <summary>
        /// The page number is ignored, because catalog browsing here always returns all children.
        /// </summary>
        public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId, uint pageNumber)
        {
            return GetChildNodes(nodeId, safesetId);
        }

        protected override ICollection<INode> LoadRootNodes()
        {
            var browseRequest = new Exchange2007CatalogBrowseRequest(string.Empty, PageSize, jobReference, safesetIds);

            try
            {
                return agent.BrowseAllCatalog(browseRequest, new Exchange2007CatalogNodeFactory(agent, null, jobReference));
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                // Agent error code -701 is reported as a missing catalog; any other agent error is
                // reported as a failed browse.
                var reasonType = (int)ex.RootCause.ErrorCode == CATALOG_DOES_NOT_EXIST_ERROR_CODE
                    ? CatalogBrowsingBusinessException.ReasonType.CatalogNotFound
                    : CatalogBrowsingBusinessException.ReasonType.BrowseCatalogFailed;
                throw new CatalogBrowsingBusinessException(reasonType, ex.Message, ex);
            }
        }
    }
}
