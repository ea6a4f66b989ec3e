/*
 * Browses SQL Server instances and databases on an agent through the VDI data source. On agents
 * older than 7.0, root nodes come from a direct VDI browse. On newer agents they come from the VSS
 * tree, whose instances are converted to their VDI form, and those without one are dropped. Child
 * browses build an SQLBrowseRequest from the node id, page size, caller credentials and the job id
 * given at construction, and the agent fills the results through an SQLNodeFactory. During child
 * browsing, two agent error codes become an InvalidCredentials business exception; other agent
 * errors are rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Logging;
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Utility;
using Credentials = TalviVel.UI.Shared.Business.Common.Credentials;

namespace TalviVel.UI.Shared.Business.Browsing.SQL
{
	[Serializable]
	class SQLBrowseTree : AbstractBrowseTree, IObjectBrowseTree
	{
		private INodeFactory nodeFactory;
		private string jobId;

        /// <summary>
        /// jobId defaults to an empty string and is forwarded on every child browse request.
        /// </summary>
        internal SQLBrowseTree(IAgentInternal agent, string jobId = "")
            : base(agent)
        {
            this.nodeFactory = new SQLNodeFactory(agent, null);
			this.jobId = jobId;
        }

		protected override ICollection<INode> LoadRootNodes()
		{
			try
			{
				ICollection<INode> nodes;

				if (agent.SystemInfo.VersionEarlierThan(7, 0))
				{
					// obvious when VDI was the only option
					IObjectBrowseRequest browseRequest = new SQLBrowseRequest(string.Empty, DataSourceType.VDI_SQL_SERVER, this.PageSize, null);
					nodes = agent.BrowseAllObjects(browseRequest, nodeFactory);
				}
				else
				{
					// less obvious case
					// create Vss browse tree(agent, null) and filter results to VDI based types
					SQLVSSBrowseTree vssTree = new SQLVSSBrowseTree(agent, null);
					List<INode> vdiNodes = new List<INode>();

					// Each VSS root is cast to SQLInstance, so a root of any other type throws
					// InvalidCastException. A null from AsVdiSqlInstance means that instance has
					// no VDI form, and it is skipped.
					foreach (INode node in vssTree.RootNodes)
					{
						SQLInstance instance = ((SQLInstance)node).AsVdiSqlInstance();
						if (instance != null)
						{
							vdiNodes.Add(instance);
						}
					}

					nodes = vdiNodes;
				}

				return nodes;
			}
			catch (BamsException e)
			{
				// Agent failures while loading roots keep the agent's message and inner exception
				// under the LoadBackupRootNodesFailed reason.
				throw new BrowseBusinessException(BrowseBusinessException.ReasonType.LoadBackupRootNodesFailed, e.Message, e);
			}
		}

		public IEnumerable<INode> GetChildNodes(string nodeId, Credentials credentials)
		{
			INodeFactory factory = new SQLNodeFactory(agent, null);

			IObjectBrowseRequest browseRequest = new SQLBrowseRequest(nodeId, DataSourceType.VDI_SQL_SERVER, PageSize, credentials, this.jobId);

			try
			{
				ICollection<INode> nodes;

				// With paging on, the agent fetches only one page; otherwise BrowseAllObjects
				// returns every entry.
				if (EnablePaging)
				{
					nodes = agent.BrowseObjects(browseRequest, factory);
				}
				else
				{
					nodes = agent.BrowseAllObjects(browseRequest, factory);
				}

				return nodes;
			}
			catch (BamsException e)
			{
				// Only these two root cause codes are translated; throw; keeps the original stack
				// trace for all other agent errors.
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
			try
			{
				IObjectBrowseRequest browseRequest = new SQLBrowseRequest(nodeId, DataSourceType.VDI_SQL_SERVER, PageSize, credentials, this.jobId);
				browseRequest.PageNumber = pageNumber;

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
