#region using directives
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.AMP.Transport;
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Search;
using TalviVel.UI.Shared.Business.Log;
using TalviVel.UI.Shared.Business.Log.Reader;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Business.Jobs.Schedule;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Vaults;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;
using Message = TalviVel.UI.Shared.Business.Resources.Messages;
using LogManager = TalviVel.UI.Shared.Logging.LogManager;
using JobType = TalviVel.UI.Shared.Business.Jobs.JobType;
using ScheduleEntry = TalviVel.UI.Shared.Business.Jobs.Schedule.ScheduleEntry;
using ScheduleCycle = TalviVel.UI.Shared.Business.Jobs.Schedule.ScheduleCycle;
#endregion

namespace TalviVel.UI.Shared.Business.Agents
{
  /// <summary>
  /// Agent backed by a normal installed agent. Every call goes through the agent access layer held
  /// by the base class, and SOAP or data access failures are wrapped in business exceptions where
  /// the code catches them.
  /// </summary>
  [Serializable]
  public class NormalAgent : AbstractAgent, IAgentAPIInternal
  {
    public NormalAgent(IAgentAccess agentAccess, SystemInfo systemInfo) : base(agentAccess, systemInfo) { }

    public ILogFilePageReader GetJobLogFilePageReader(string logFileName, JobReference jobReference)
    {
      return new JobLogFilePageReader(this, jobReference, logFileName);
    }

    public ILogFilePageReader GetAgentLogFilePageReader(string logFileName)
    {
      return new AgentLogFilePageReader(this, logFileName);
    }

    /// <summary>
    /// A failure of type AmpException is rethrown as it is. Any other failure is wrapped as
    /// FailedToLoadAgentConfiguration, so callers only see the business type.
    /// </summary>
    public override AgentConfiguration 
      LoadAgentConfigurationWithCache(bool fromCache, int maxValidityHoursForCachedData)
    {
      try 
      {
        // Call into the DataAccess layer to load the AgentConfiguration
        return new AgentConfiguration(this.agentAccess.
          LoadAgentConfigurationWithCache(fromCache, maxValidityHoursForCachedData), this);
      }
      catch (AmpException)
      {
        // Keeps the AMP exception type and its stack so callers can still tell transport faults
        // apart.
        throw;
      }
      catch (Exception e)
      {
        throw new AgentConfigurationBusinessException(
          AgentConfigurationBusinessException.ReasonType.FailedToLoadAgentConfiguration, e);
      }
    }

    public ActiveDirectoryState GetActiveDirectoryState(string jobId, uint safesetId)
    {
      JobReference jobReference = new JobReference(jobId);
      SystemStateCatalogBrowseTree catalogBrowseTree = new SystemStateCatalogBrowseTree(this, jobReference, safesetId);
      return catalogBrowseTree.GetActiveDirectoryState();
    }

    public bool IsClusterBackedUp(JobReference jobId, uint safesetId)
    {
      var systemStateView = new SystemStateCatalogBrowseTree(this, jobId, safesetId);
      return systemStateView.IsClusterBackedUp();
    }

    public void SaveAgentConfigurationWithCache(AgentConfiguration agentConfiguration,
      int maxValidityHoursForCachedData, out AlertStatus agentResponse)
    {
      try
      {
        // This check sits inside the try, but an ArgumentNullException is not a BamsException, so
        // it is not caught there and reaches the caller unchanged.
        if (agentConfiguration == null)
        {
          throw new ArgumentNullException("agentConfiguration");
        }

        // Convert the BE to the SOAP Object.
        TalviVel.Shared.AgentAPI.SOAP.AgentConfiguration agentConfigurationSoap =
          agentConfiguration.ToSoapObject();

        // Call into the DataAccess layer to save the AgentConfiguration
        string newSignature;
        Result ampResponse;
        // The new signature has to be copied back onto the entity. A later save that still carries
        // the old signature can be rejected with INVALID_DIGITAL_SIGNATURE_WRONG.
        this.agentAccess.SaveAgentConfigurationWithCache(agentConfigurationSoap, maxValidityHoursForCachedData,
          out newSignature, out ampResponse);

        // Update the business entity itself's signature.
        agentConfiguration.Signature = newSignature;

        agentResponse = new AlertStatus(ampResponse);
      }
      catch (TalviVel.Shared.BamsException bamsException)
      {
        AgentStatusCodes.Errors errorCode = bamsException.RootCause.ErrorCode;
        // A wrong signature means the configuration changed since it was loaded. It becomes
        // SignatureMismatch so the UI can ask the user to reload. All other BAMS errors are
        // rethrown unchanged.
        if (errorCode == AgentStatusCodes.Errors.INVALID_DIGITAL_SIGNATURE_WRONG)
        {
          throw new AgentBusinessException(AgentBusinessException.ReasonType.SignatureMismatch);
        }
        throw;
      }
    }

    public override IJob LoadJob(JobReference jobReference)
    {
      IJob job = base.LoadJob(jobReference);
      // Makes sure the job's vault registration is stored in the database, and takes the name it
      // returns for display.
      string storageAccountName = LoadVaultRegistrationIntoDatabaseIfMissing(jobReference.JobId, job.VaultReference.VaultComputerId);
      job.VaultName = storageAccountName;

      return job;
    }

    public IJob LoadJobWithCache(JobReference jobReference, bool fromCache,
      int maxValidityHoursForCachedData)
    {
      // Load the Agent Configuration with cache.
      AgentConfiguration agentConfiguration =
        this.LoadAgentConfigurationWithCache(fromCache, maxValidityHoursForCachedData);

      // Declared outside the try so the factory call below can use it after the catch blocks.
      JobConfig jobConfigX = null;
      string storageAccountName = string.Empty;
      try
      {
        // Call into the DataAccess layer to load the JobConfig BE object.
        jobConfigX = this.agentAccess.LoadJobWithCache(jobReference.JobId,
          fromCache, maxValidityHoursForCachedData);

        // Needs vaultComputerId to be a Guid string. A malformed value throws FormatException from
        // new Guid, which neither catch block handles.
        storageAccountName = LoadVaultRegistrationIntoDatabaseIfMissing(jobReference.JobId,
          new Guid(jobConfigX.vaultComputerId));
      }
      catch (TalviVel.Shared.BamsException ex)
      {
        throw new JobBusinessException(JobBusinessException.ReasonType.LoadJobFailed, ex);
      }
      catch (DataAccessException ex)
      {
        // A UNC job with shares on several servers is reported as
        // UncJobCannotSpanMultipleServers rather than as a generic load failure.
        if (ex.ErrorCode == DataAccessException.ReasonType.UncJobCannotIncludeSharesOnMultipleServers)
        {
          throw new JobBusinessException(
              JobBusinessException.ReasonType.UncJobCannotSpanMultipleServers, ex);
        }
        throw new JobBusinessException(JobBusinessException.ReasonType.LoadJobFailed, ex);
      }

      // Use a factory to create a new AbstractJob with the correct type.
      AbstractJob job = JobFactory.Load(jobConfigX, agentConfiguration, this);
      job.VaultName = storageAccountName;

      return job;
    }

    /// <summary>
    /// Does no exception translation. Failures from the save reach the caller unchanged. The job's
    /// signature is replaced only after the save returns.
    /// </summary>
    public virtual void SaveExistingJobWithCache(AbstractJob job, bool includeCacheSave,
      out AlertStatus agentResponse)
    {
      if (job == null)
      {
        throw new ArgumentNullException("job");
      }

      // Convert the BE job to the SOAP object.
      JobConfig jobConfigurationX = job.ToSoapObject();

      // Save the job configuration.
      SaveExistingJobConfigurationResponse saveExistingJobConfigurationResponse = 
        this.agentAccess.SaveExistingJobWithCache(jobConfigurationX, includeCacheSave);

      // Update the job's signature for future use.
      agentResponse = new AlertStatus(saveExistingJobConfigurationResponse.Result);
      job.Signature = saveExistingJobConfigurationResponse.Signature;
    }

    /// <summary>
    /// jobId is ref, not out, but its input value is never read here. It is always overwritten with
    /// the id the agent assigns to the new job.
    /// </summary>
    public virtual void SaveNewJobWithCache(AbstractJob job, ref string jobId, bool includeCacheSave,
      out AlertStatus sbAgentResponse)
    {
      if (job == null)
      {
        throw new ArgumentNullException("job");
      }

      // Convert the BE job to the SOAP object
      JobConfig jobConfigX = job.ToSoapObject();

      // Save the job configuration.
      SaveNewJobConfigurationResponse saveNewJobConfigurationResponse =
        this.agentAccess.SaveNewJobWithCache(jobConfigX, job.agent.SystemInfo.SystemName, includeCacheSave);

      // Update the job's signature for future use.
      job.Signature = saveNewJobConfigurationResponse.Signature;
      jobId = saveNewJobConfigurationResponse.JobId;
      sbAgentResponse = new AlertStatus(saveNewJobConfigurationResponse.Result);
    }

    public override void ClearRansomwareDetections(string jobId)
    {
      TalviVel.Shared.AgentAPI.SOAP.clearJobsRansomwareDetectionsParameters requestParameters =
        new clearJobsRansomwareDetectionsParameters
        {
          jobId = jobId
        };

      agentAccess.ClearRansomwareDetections(requestParameters);
    }

    public override LogPageContent GetFilteredLogPage(string logFileName, LogFilterType filterType,
      uint pageNumber, uint pageSize, JobReference jobReference, System.Globalization.CultureInfo culture)
    {
      ILogFilePageReader reader;
      // A null job reference selects the agent-wide log. Otherwise the log of that job is read.
      if (jobReference == null)
      {
        reader = GetAgentLogFilePageReader(logFileName);
      }
      else
      {
        reader = GetJobLogFilePageReader(logFileName, jobReference);
      }

      // Page size and filter level must be set before GetPage, because they decide what the page
      // number refers to.
      reader.PageSize = pageSize;
      reader.FilterLevel = filterType;

      // MorePages is read after GetPage, so it reflects the page just read.
      return new LogPageContent(reader.GetPage(pageNumber), reader.MorePages, culture);
    }

    public override List<UNCJobSearchSafesetEntry> SearchJobCatalog(List<string> filenames, DateTime from, DateTime to)
    {
      List<UNCJobSearchSafesetEntry> searchResultList = new List<UNCJobSearchSafesetEntry>();
      try
      {
        // Copies each DTO field by field. An empty result gives an empty list, not null.
        var dto = agentAccess.SearchJobCatalog(filenames, from, to);
        foreach (UNCJobSearchSafesetEntryDto uncJobSearchSafesetEntryDto in dto)
        {
          searchResultList.Add(new UNCJobSearchSafesetEntry
          {
            Id = uncJobSearchSafesetEntryDto.Id,
            JobId = uncJobSearchSafesetEntryDto.JobId,
            JobName = uncJobSearchSafesetEntryDto.JobName,
            Filename = uncJobSearchSafesetEntryDto.Filename,
            FilePath = uncJobSearchSafesetEntryDto.FilePath,
            ModifiedDate = uncJobSearchSafesetEntryDto.ModifiedDate,
            BackupDate = uncJobSearchSafesetEntryDto.BackupDate,
            Size = uncJobSearchSafesetEntryDto.Size,
            SafesetEncrypted = uncJobSearchSafesetEntryDto.SafesetEncrypted
          });
        }
      }
      catch (BamsException bamsException)
      {
        throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.BrowseCatalogFailed,
          bamsException.Message, bamsException);
      }
      return searchResultList;
    }

    /// <summary>
    /// Builds an unsaved volume-image job on the given vault. It includes every root volume or BMR
    /// node that the agent reports, and uses default schedules.
    /// </summary>
    public override IJob CreateDefaultJob(Guid vaultComputerId, string password, string passwordHint, int maxValidityHoursForCachedData)
    {
      // Get Agent Configuration
      AgentConfiguration agentConfiguration = this.LoadAgentConfigurationWithCache(true, maxValidityHoursForCachedData);

      // Setup job options that require setting in the default job.
      VaultReference vaultReference = new VaultReference(vaultComputerId);
      VIMGJob defaultVIMGJob = new VIMGJob(agentConfiguration, this, vaultReference);
      defaultVIMGJob.Name = Message.DefaultJobName;
      defaultVIMGJob.Description = Message.DefaultJobDescription;
      defaultVIMGJob.EncryptionOptions.Password = password;
      defaultVIMGJob.EncryptionOptions.PasswordHint = passwordHint;

      // Get the Volume objects from the agent so we can add them all to the job
      IObjectBrowseTree browseTree = this.GetObjectBrowseTree(JobType.VolumeImage, string.Empty, string.Empty);
      // Paging is switched off so RootNodes returns every root. With paging on, some volumes could
      // be left out of the default job.
      browseTree.EnablePaging = false;
      // now add ALL roots to the job
      foreach (INode node in browseTree.RootNodes.Where(n => n.NodeType == NodeType.VolumeImage || n.NodeType == NodeType.BMR))
      {
          // add the selection item (will be a VOLUME)
          // select the whole volume
          NormalBackupSelectionItem volumeSelectionItem = BackupSelectionItemFactory.CreateBackupSelectionItem(this,
              SelectionItemType.Included, node.NodeType, string.Empty, string.Empty, false, node.DisplayPath,
              node.DisplayName, node.InternalPath, node.InternalName);

          defaultVIMGJob.IncludeItems.Add(volumeSelectionItem);

      }

      CreateDefaultJobSchedules(defaultVIMGJob, vaultComputerId);
      
      return defaultVIMGJob;
    }

    /// <summary>
    /// Creates a new job from a stored server job template.
    /// 
    /// Quickstart creates the job using the AgentCGI's ability to collect
    /// the number matching information for all include elements implicitly
    /// selecting all discovered volumes and files. This is some legacy support
    /// to the Wizard which also creates clean jobs this way - this deep support
    /// does not need to be carried forward.
    /// </summary>
    /// <param name="vaultComputerId">The vaultId to create the job from.</param>
    /// <param name="maxValidityHoursForCachedData"></param>
    /// <param name="jobSettingsFromJobTemplate"></param>
    /// <param name="scheduleStartTime"></param>
    /// <returns>A non-persisted but detail configured job with include/excludes
    /// This job can then be persisted as-is by calling Agent.SaveNew()
    /// This job can be explicitly configured but must be persisted by calling
    ///  Agent.SaveNew()
    /// </returns>
    public override IJob CreateJob(Guid vaultComputerId, int maxValidityHoursForCachedData, JobSettingsFromJobTemplate jobSettingsFromJobTemplate, TimeSpan scheduleStartTime)
    {
      // Setup job options that require setting in the new job.
      VaultReference vaultReference = new VaultReference(vaultComputerId);

      // Create the job
      IJob job = CreateJob(jobSettingsFromJobTemplate.JobType, vaultReference);
      job.Name = jobSettingsFromJobTemplate.JobName;
      job.Description = jobSettingsFromJobTemplate.JobDescription;

      // Use the Included & Excluded roots from the template when creating the job from a template
      foreach (NormalBackupSelectionItem includeItem in jobSettingsFromJobTemplate.IncludedItems) 
        job.IncludeItems.Add(includeItem);

      // The template items are added as they are, without copying, so the job and the template
      // share the same selection objects.
      foreach (NormalBackupSelectionItem excludeItem in jobSettingsFromJobTemplate.ExcludedItems)
        job.ExcludeItems.Add(excludeItem);

      // Since the scheduling tool cannot provide the context for what time scheduling actually happens,
      // we therefore add it in here as a step workaround -
      // so both the scheduling and job wizards can intereact directly with any given (shared) job template
      #region JobTemplate Schedules
      foreach (ScheduleEntryFromJobTemplate scheduleEntryFromJobTemplate in jobSettingsFromJobTemplate.Schedules)
      {
        // Each template schedule becomes one entry. All entries start at the same
        // scheduleStartTime, because templates carry no time of day.
        ScheduleEntry se = job.Schedule.CreateScheduleEntry();
        se.Options.RetentionName = scheduleEntryFromJobTemplate.RetentionName;
        se.Cycle.Type = scheduleEntryFromJobTemplate.Type;
        se.Cycle.DaysOfMonth =scheduleEntryFromJobTemplate.DaysOfMonth;
        se.Cycle.DaysOfWeek = scheduleEntryFromJobTemplate.DaysOfWeek;
        se.Options.CompressionLevel = scheduleEntryFromJobTemplate.CompressionLevel;
        se.Cycle.Time = scheduleStartTime;

        // CustomCycle is copied only for Custom cycles. For other types it is left at the entry's
        // default.
        if (scheduleEntryFromJobTemplate.Type == ScheduleCycle.CycleType.Custom)
        {
          se.Cycle.CustomCycle = scheduleEntryFromJobTemplate.CustomCycle;
        }

        // A deferring time of zero or less turns deferring off. For example, 90 enables a backup
        // window of 90 minutes.
        if (scheduleEntryFromJobTemplate.DeferringTimeInMinutes > 0)
        {
          se.Options.Deferring.EnableDeferring = true;
          se.Options.Deferring.BackupTimeWindowMinutes = scheduleEntryFromJobTemplate.DeferringTimeInMinutes;
        }
        else
        {
          se.Options.Deferring.EnableDeferring = false;
        }

        se.Enabled = scheduleEntryFromJobTemplate.Enabled;
        job.Schedule.Add(se);
      }
      #endregion

      job.NumberOfRetries = jobSettingsFromJobTemplate.NumberOfRetries;
      // The value is in seconds, as the template property name says.
      job.DelayBeforeRetry = jobSettingsFromJobTemplate.DelayBeforeRetryInSeconds;

      return job;
    }


  }
}
