/*
 * Presents the catalog of volume image backups for one job as a browse tree. Roots are browsed
 * over all safesets given at construction, while a node's children are browsed in one chosen
 * safeset. Both paths go through Browse, which fetches every entry in one call and maps agent
 * errors to catalog exceptions. The IncludeAppAwareNodes flag, optionally read from the property
 * bag, is copied onto each request to switch the browse type. Paged child browsing isn't
 * supported.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Logging;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.VIMG.Catalog
{
	[Serializable]
	class VIMGCatalogBrowseTree : AbstractBrowseTree, ICatalogBrowseTree
	{
		private JobReference jobReference;
		private List<uint> safesetIds;
		private ICatalogNodeFactory nodeFactory;

		public bool IncludeAppAwareNodes { get; set; }
		
		public VIMGCatalogBrowseTree(IAgentInternal agent, JobReference jobReference, IEnumerable<uint> safesetIds, PropertyBag propertyBag)
			: base(agent)
		{
			if (jobReference == null)
				throw new ArgumentNullException("jobReference");

			if (safesetIds == null)
				throw new ArgumentNullException("safesetIds");

			this.jobReference = jobReference;
			// The ids are copied into a new list before the empty check. A lazy sequence is
			// therefore enumerated only once, and later changes by the caller don't reach this
			// tree.
			this.safesetIds = new List<uint>(safesetIds);
			if (this.safesetIds.Count == 0)
				throw new System.ArgumentException("At least one safeset is required.", "safesetIds");

			this.nodeFactory = new VIMGCatalogNodeFactory(agent, null, jobReference);

			// The bag overrides the flag only when the key is present; otherwise it stays false
			// until it is set through the property.
			if (propertyBag != null && propertyBag.Has("IncludeAppAwareObjects"))
				this.IncludeAppAwareNodes = propertyBag.Get<bool>("IncludeAppAwareObjects");
		}

		protected override ICollection<INode> LoadRootNodes()
		{
			VIMGCatalogBrowseRequest browseRequest = new VIMGCatalogBrowseRequest(string.Empty, this.PageSize, this.jobReference, this.safesetIds);
			browseRequest.IncludeAppAwareNodes = this.IncludeAppAwareNodes;
			return this.Browse(browseRequest);
		}

		public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId)
		{
			// Children are browsed in the single safeset given, not in the list held by the tree.
			VIMGCatalogBrowseRequest browseRequest = new VIMGCatalogBrowseRequest(nodeId, this.PageSize, this.jobReference, new uint[] { safesetId });
			browseRequest.IncludeAppAwareNodes = this.IncludeAppAwareNodes;
			ICollection<INode> nodes = this.Browse(browseRequest);

			// CP-14650-A1: 2012-07-20: tree is used to find with node by path
			foreach (INode node in nodes)
			{
				node.Tree = this;
			}

			return nodes;
		}

		public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId, uint pageNumber)
		{
			throw new NotSupportedException();
		}

		private ICollection<INode> Browse(VIMGCatalogBrowseRequest browseRequest)
		{
			try
			{
				return this.agent.BrowseAllCatalog(browseRequest, this.nodeFactory);
			}
			catch (BamsException e)
			{
				// A missing catalog gets its own reason. Every other agent error is reported as
				// BrowseCatalogFailed, keeping the agent's message and inner exception.
				if (e.RootCause.ErrorCode == AgentStatusCodes.Errors.CatalogNotFound)
				{
					throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.CatalogNotFound, e.Message, e);
				}
				else
				{
					throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.BrowseCatalogFailed, e.Message, e);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
}
