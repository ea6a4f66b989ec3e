using bans;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Logging;
using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess
{
   /// <summary>
   /// Implements <see cref="IJobRepositoryAccess"/> by performing access through a <see cref="IDatabaseFactory"/> instance.
   /// </summary>
   public class DatabaseJobRepositoryAccess : IJobRepositoryAccess
   {
      /// <summary>
      /// This field is not readonly, unlike webCcDatabase, although it is only assigned in the
      /// constructor.
      /// </summary>
      private IDatabaseFactory databaseFactory;
      private readonly IWebCcDatabase webCcDatabase;

      /// <summary>
      /// Events whose operation type matches this value exactly, with case respected, are stored as
      /// verification events.
      /// </summary>
      private const string VerifyOperationType = "VERIFY";

      /// <summary>
      /// Initializes a new instance of the <see cref="DatabaseJobRepositoryAccess"/> class.
      /// </summary>
      /// <param name="databaseFactory">The <see cref="IDatabaseFactory"/> used to perform database access.</param>
      /// <param name="webCcDatabase">The <see cref="IWebCcDatabase"/> used to save job verification events.</param>
      /// <exception cref="ArgumentNullException">The <paramref name="databaseFactory"/> or <paramref name="webCcDatabase"/> is null.</exception>
      public DatabaseJobRepositoryAccess(IDatabaseFactory databaseFactory, IWebCcDatabase webCcDatabase)
      {
         this.databaseFactory = databaseFactory ?? throw new ArgumentNullException(nameof(databaseFactory));
         this.webCcDatabase = webCcDatabase ?? throw new ArgumentNullException(nameof(webCcDatabase));
      }

      /// <summary>
      /// Gets the last backup information.
      /// </summary>
      /// <param name="agentId">The agent id.</param>
      /// <param name="jobId">The job id.</param>
      public JobLastBackupDto GetLastBackupInfo(Guid agentId, string jobId)
      {
         return databaseFactory.GetLoadJobLastBackupCommand().Execute(agentId, jobId);
      }

      /// <summary>
      /// Get Custom Job Information
      /// </summary>
      public IList<JobInfoDto> LoadCustomJobInfosByAgentId(Guid agentId)
      {
         return databaseFactory.GetLoadCustomJobInfoByAgentIdCommand().Execute(agentId);
      }

      /// <summary>
      /// Load a list of jobs with sort based on the parameter
      /// </summary>
      public IList<JobInfoDto> SearchJobs(string whereClause, Guid companyId, Guid userId, bool includeAllAgentsInCompany)
      {
         return databaseFactory.GetSearchJobsCommand().Execute(whereClause, companyId, userId, includeAllAgentsInCompany);
      }

      /// <summary>
      /// Load a list of jobs
      /// </summary>
      public IList<JobInfoDto> LoadJobs(IEnumerable<Guid> companyIds, Guid? userId, Guid? agentId, string jobId)
      {
         return databaseFactory.GetLoadJobsCommand().Execute(companyIds, userId, agentId, jobId);
      }

      /// <summary>
      /// Loads the jobs.
      /// </summary>
      public IList<JobInfoDto> LoadJobs(IEnumerable<Guid> companyIds, Guid? userId, Guid? agentId, string jobId, int? jobSurrogateId)
      {
         return databaseFactory.GetLoadJobsCommand().Execute(companyIds, userId, agentId, jobId, jobSurrogateId);
      }

      /// <summary>
      /// Load Job Schedules
      /// </summary>
      public IList<JobScheduleDto> LoadJobSchedules(string jobId, Guid agentId)
      {
         return databaseFactory.GetLoadJobScheduleListCommand().Execute(jobId, agentId);
      }

      /// <summary>
      /// Load a list of Job Status Logs
      /// </summary>
      public List<JobStatusLogDto> LoadJobStatusLogs(string jobId, Guid agentId, JobStatusType type)
      {
         return databaseFactory.GetLoadJobStatusLogListCommand().Execute(jobId, agentId, type);
      }

      /// <summary>
      /// Validate if the job schedule still exists
      /// </summary>
      /// <returns>
      /// Flag to indicate if the operation is successful
      /// </returns>
      public bool ValidateJobSchedule(string identifer)
      {
         return databaseFactory.GetValidateJobScheduleCommand().Execute(identifer);
      }

      public IList<JobInfoDto> LoadChildJobs(Guid? agentId, IEnumerable<string> childJobIds, IEnumerable<string> VMIds)
      {
         return databaseFactory.GetLoadChildJobsCommand().Execute(agentId, childJobIds, VMIds);
      }

      /// <summary>
      /// Gets the missed job settings.
      /// </summary>
      public IEnumerable<KeyValuePair<string, string>> GetMissedJobSettings()
      {
         return databaseFactory.GetMissedJobSettingsCommand().Execute();
      }

      /// <summary>
      /// Load total number of jobs
      /// </summary>
      public int LoadTotalNumberOfJobs()
      {
         return databaseFactory.GetLoadTotalNumberOfJobsCommand().Execute();
      }

      /// <summary>
      /// To save job event
      /// </summary>
      public void SaveJobEvent(JobEvent jobEventData)
      {
         // Virtualization events must resolve to a child job for their VM first; events that do
         // not resolve are logged and dropped rather than saved.
         if ((jobEventData.jobType == JobTypeName.VIRTUALIZATION.ToString() || jobEventData.jobType == JobTypeName.VIRTUALIZATIONCOPY.ToString()) 
            && !IsChildJobIdForVMFoundAndUpdated(jobEventData))
         {
            LogManager.Logger.Warning("VM with Id {0} in BackupPlan with Id {1} is not found in Job table for agent with Id {2}. JobEvent with Id {3} is not saved to JobEvent table.", jobEventData.VMId, jobEventData.jobId, jobEventData.agentId, jobEventData.eventGuid);
            return;
         }
         
         // The check below reads jobId after it may have been replaced with the child job id.
         if (jobEventData.operationType == DatabaseJobRepositoryAccess.VerifyOperationType)
         {
            ValidateAndSaveJobVerificationEvent(jobEventData);
         }
         else
         {
            JobEventDto jobEventDto = new JobEventDto(jobEventData);
            // The event is validated before it is saved, so a failed validation stops the save.
            jobEventDto.ValidateJobEvent();
            databaseFactory.GetSaveJobEventCommand().Execute(jobEventDto);
         }
      }

      /// <summary>
      /// On success this method changes jobEventData.jobId to the child job id, so the caller saves
      /// the event against the child job.
      /// </summary>
      private bool IsChildJobIdForVMFoundAndUpdated(JobEvent jobEventData)
      {
         var getChildJobIdForVM = databaseFactory.GetGetChildJobIdForVMCommand();
         // The Guid constructor throws on agent, plan or VM ids that are not in Guid format, so
         // such events fail before any lookup.
         getChildJobIdForVM.AgentId = new Guid(jobEventData.agentId);
         getChildJobIdForVM.BackupPlanId = new Guid(jobEventData.jobId);
         getChildJobIdForVM.VMId = new Guid(jobEventData.VMId);

         string childJobId = getChildJobIdForVM.Execute();

         if (string.IsNullOrEmpty(childJobId))
         {
            return false;
         }

         jobEventData.jobId = childJobId;
         return true;
      }

      /// <summary>
      /// Verification events are saved through the WebCC database instead of the factory command.
      /// </summary>
      private void ValidateAndSaveJobVerificationEvent(JobEvent jobEventData)
      {
         JobVerificationEventDto jobEventDto = new JobVerificationEventDto(jobEventData);
         webCcDatabase.SaveJobVerificationEvent(jobEventDto);
      }

      /// <summary>
      /// Loads the job status report entries for a list of companies.
      /// </summary>
      public List<JobStatusReportEntryDto> LoadJobStatusReportForCompanies(List<Guid> companyIds, long reportingPeriodInMinutes, bool returnAllEvents)
      {
         return databaseFactory.GetLoadJobStatusReportForCompaniesCommand().Execute(companyIds, reportingPeriodInMinutes, returnAllEvents);
      }

      /// <summary>
      /// Loads the custom command report entries for a company.
      /// </summary>
      public IEnumerable<CustomCommandReportEntryDto> LoadCustomCommandReport(Guid companyId)
      {
         return databaseFactory.GetLoadCustomCommandReportEntriesCommand().Execute(companyId);
      }
   }
}
