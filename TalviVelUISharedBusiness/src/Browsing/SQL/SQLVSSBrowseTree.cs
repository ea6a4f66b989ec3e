/*
 * Browses SQL Server instances and databases on an agent through the VSS data source. Root
 * instances come from the agent's dedicated VSS root call. Child browses send a VSS
 * SQLBrowseRequest with the caller's credentials and the job id given at construction, and the
 * same SQLNodeFactory serves both roots and children. During child browsing, two agent error codes
 * become an InvalidCredentials business exception; agent failures while loading roots become
 * LoadBackupRootNodesFailed.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Logging;
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using Credentials = TalviVel.UI.Shared.Business.Common.Credentials;

namespace TalviVel.UI.Shared.Business.Browsing.SQL
{
	[Serializable]
	class SQLVSSBrowseTree : AbstractBrowseTree, IObjectBrowseTree
	{
		private ISQLNodeFactory nodeFactory;
		private string jobId;

        /// <summary>
        /// jobId may be null, as when SQLBrowseTree builds this tree only to read its roots.
        /// </summary>
        internal SQLVSSBrowseTree(IAgentInternal agent, string jobId): base(agent)
        {
            nodeFactory = new SQLNodeFactory(agent, null);
			this.jobId = jobId;
        }

		protected override ICollection<INode> LoadRootNodes()
		{
			try
			{
				return agent.LoadSQLVSSRootNodes(nodeFactory);
			}
			catch (BamsException e)
			{
				throw new BrowseBusinessException(BrowseBusinessException.ReasonType.LoadBackupRootNodesFailed, e.Message, e);
			}
		}

		public IEnumerable<INode> GetChildNodes(string nodeId, Credentials credentials)
		{
			IObjectBrowseRequest browseRequest = new SQLBrowseRequest(nodeId, DataSourceType.VSS_SQL_SERVER, PageSize, credentials, this.jobId);

			try
			{
				ICollection<INode> nodes;

				// With paging on, the agent fetches only one page; otherwise every entry comes
				// back at once.
				if (this.EnablePaging)
				{
					nodes = agent.BrowseObjects(browseRequest, nodeFactory);
				}
				else
				{
					nodes = agent.BrowseAllObjects(browseRequest, nodeFactory);
				}

				return nodes;
			}
			catch (BamsException e)
			{
				if ((int)e.RootCause.ErrorCode == -255 || (int)e.RootCause.ErrorCode == -252)
				{
					throw new BrowseBusinessException(BrowseBusinessException.ReasonType.InvalidCredentials);
				}
				else
				{
					throw;
				}
			}
		}


		public IEnumerable<INode> GetChildNodes(string nodeId, uint pageNumber, Credentials credentials)
		{
			IObjectBrowseRequest browseRequest = new SQLBrowseRequest(nodeId, DataSourceType.VSS_SQL_SERVER, PageSize, credentials, this.jobId);
			// Unlike the other overload, this one always fetches just the page given, whatever
			// EnablePaging is.
			browseRequest.PageNumber = pageNumber;

			try
			{
				return agent.BrowseObjects(browseRequest, nodeFactory);
			}
			catch (BamsException e)
			{
				if ((int)e.RootCause.ErrorCode == -255 || (int)e.RootCause.ErrorCode == -252)
				{
					throw new BrowseBusinessException(BrowseBusinessException.ReasonType.InvalidCredentials);
				}
				else
				{
					throw;
				}
			}
		}
	}
}
