/*
 * Wraps a desktop agent's dataset operations: loads summaries, single datasets and the full
 * collection, each with the signature the agent returns; creates new datasets; and saves or
 * removes datasets. Every successful save or remove then asks the agent to refresh its dataset and
 * snapshot dataset views, and this notification never fails the operation.
 */
namespace TalviVel.UI.Shared.Business.Agents
{
	using TalviVel.Shared;
	using TalviVel.Shared.AgentAPI.SOAP;
	using TalviVel.Shared.Constants;
	using TalviVel.UI.Shared.Business.Agents.Configuration;
	using TalviVel.UI.Shared.Business.Datasets;
	using TalviVel.UI.Shared.Business.Jobs;
	using TalviVel.UI.Shared.Business.Log;
	using TalviVel.UI.Shared.Business.Log.Reader;
	using TalviVel.UI.Shared.DataAccess;
	using System;
	using Dataset = TalviVel.UI.Shared.Business.Datasets.Dataset;
	using LogFilterType = TalviVel.UI.Shared.Business.Log.LogFilterType;
	using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;

	[Serializable]
	public class DesktopAgent : AbstractAgent, IDesktopAgentInternal
	{
		public DesktopAgent(IAgentAccess agentAccess, SystemInfo systemInfo)
			: base(agentAccess, systemInfo)
		{
		}

		#region "load"

		/// <summary>
		/// Called by the base agent to get the desktop feature set for this agent.
		/// </summary>
		protected override IAgentFeatures GetAgentFeatures()
		{
			return new DesktopAgentFeatures(this);
		}

		#endregion

		#region Logs and jobs

		/// <summary>
		/// A null job reference selects the agent-wide log, otherwise the log of that job is read.
		/// </summary>
		public override LogPageContent GetFilteredLogPage(string logFileName, LogFilterType filterType, uint pageNumber,
			uint pageSize, JobReference jobReference, System.Globalization.CultureInfo culture)
		{
			ILogFilePageReader reader = jobReference == null
				? (ILogFilePageReader)new AgentLogFilePageReader(this, logFileName)
				: new JobLogFilePageReader(this, jobReference, logFileName);
			reader.PageSize = pageSize;
			reader.FilterLevel = filterType;
			return new LogPageContent(reader.GetPage(pageNumber), reader.MorePages, culture);
		}

		/// <summary>
		/// A desktop agent keeps no cached configuration, so it is always loaded from the agent.
		/// </summary>
		public override AgentConfiguration LoadAgentConfigurationWithCache(bool fromCache, int maxValidityHoursForCachedData)
		{
			return this.LoadAgentConfiguration();
		}

		public override IJob CreateDefaultJob(Guid vaultComputerId, string password, string passwordHint, int maxValidityHoursForCachedData)
		{
			throw new NotSupportedException("A desktop agent has no default job.");
		}

		public override IJob CreateJob(Guid vaultComputerId, int maxValidityHoursForCachedData, JobSettingsFromJobTemplate jobSettingsFromJobTemplate, TimeSpan scheduleStartTime)
		{
			throw new NotSupportedException("A desktop agent creates no job from a template.");
		}

		public override void ClearRansomwareDetections(string jobId)
		{
			throw new NotSupportedException("A desktop agent does not detect ransomware.");
		}

		public override System.Collections.Generic.List<Jobs.Search.UNCJobSearchSafesetEntry> SearchJobCatalog(System.Collections.Generic.List<string> filenames, DateTime from, DateTime to)
		{
			throw new NotSupportedException("A desktop agent does not search job catalogs.");
		}

		#endregion
		
		#region Datasets 

		public DatasetSummaryCollection LoadDatasetSummaryCollection()
		{
			return new DatasetSummaryCollection(this.agentAccess.LoadDatasetSummaryList());
		}

		public Dataset LoadDataset(DatasetReference reference)
		{
			string signature;
			// The signature comes from the same agent call as the dataset, and both are passed to
			// the Dataset along with this agent.
			return new Dataset(this.agentAccess.LoadDataset(reference.Id, out signature), signature, this);
		}

		/// <summary>
		/// Called UI Shared only. The [Agent client] Get all datasets from the agent server. The SignedDatasetCollection DataSet signature.
		/// </summary>
		/// <returns>The DatasetCollection.</returns>
		public DatasetCollection LoadDatasetCollection()
		{
			string signature;
			return new DatasetCollection(this.agentAccess.LoadDatasetList(out signature), signature, this);
		}

		/// <summary>
		/// The signature is passed by reference, so the agent call can replace the caller's value.
		/// </summary>
		public void SaveExistingDataset(Dataset dataset, ref string signature)
		{
			this.agentAccess.SaveExistingDataset(dataset.ToSoapObject(), ref signature);
			this.NotifyAgentThatDatasetsHaveChanged();
		}

		/// <summary>
		/// The agent returns the new dataset id and its signature through the out parameters.
		/// </summary>
		public void SaveNewDataset(Dataset dataset, out string datasetId, out string signature)
		{
			this.agentAccess.SaveNewDataset(dataset.ToSoapObject(), out datasetId, out signature);
			this.NotifyAgentThatDatasetsHaveChanged();
		}

		public void RemoveDataset(string datasetId)
		{
			// The refresh below runs only if the removal did not throw.
			this.agentAccess.RemoveDataset(datasetId, false);
			this.NotifyAgentThatDatasetsHaveChanged();
		}

		public Dataset CreateDataset()
		{
			return new Dataset(this);
		}

		/// <summary>
		/// Catches every exception, so a refresh failure never fails the save or remove; if the
		/// first call throws, the snapshot refresh is not sent.
		/// </summary>
		private void NotifyAgentThatDatasetsHaveChanged()
		{
			// these are best effort calls, no need to fail the operation if they don't work
			try
			{
				this.agentAccess.ForceNotification(NotificationCallType.ForceDatasetRefresh);
				this.agentAccess.ForceNotification(NotificationCallType.ForceSnapshotDatasetRefresh);
			}
			catch (Exception)
			{
			}
		}

	    #endregion
	}
}
