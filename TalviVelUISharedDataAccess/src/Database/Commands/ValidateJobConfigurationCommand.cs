/*
 * Checks a job configuration for an agent before it is saved. It throws a DataAccessException with
 * a specific reason at the first rule that fails, and returns nothing when all pass. One data
 * context from the injected factory serves every query and is disposed when Execute ends. The
 * checks run in order: id and name clashes, then included locations already protected by other
 * jobs, then lookup of a retention setting by policy id and then by name.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using TalviVel.UI.Shared.DataAccess.Linq;
using System.Data.SqlClient;
using TalviVel.Shared;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public class ValidateJobConfigurationCommand : IValidateJobConfigurationCommand
    {
        #region Fields

        /// <summary>
        /// Set once by the constructor and non-null afterwards; each Execute call asks it for a
        /// fresh data context.
        /// </summary>
        private IDatabaseFactory databaseFactory;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="databaseFactory">Database Factory.</param>
        public ValidateJobConfigurationCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        #endregion

        #region IValidateJobConfigurationCommand Members

        /// <summary>
        /// Determine the job configuration is valid
        /// </summary>
        /// <param name="agentId">Agent Id</param>
        /// <param name="jobConfig">Job Configuration</param>
        /// <param name="isNew">Specifies if the job configuration is a new job</param>
        public void Execute(Guid agentId, TalviVel.Shared.AgentAPI.SOAP.JobConfig jobConfig, bool isNew)
        {
            using (var dataContextAccess = databaseFactory.GetDataContext())
            {
                // Matches by id or by name, so the list may hold the job itself, a different job
                // sharing the name, or both; deleted jobs and other agents' jobs are ignored.
                var jobList = dataContextAccess.GetTable<TalviVel.UI.Shared.DataAccess.Linq.Job>().Where(job =>
                    job.AgentId == agentId && job.IsDeleted == false
                    && (job.JobId == jobConfig.jobId || job.Name == jobConfig.name)).ToList();

                //verify that the job exist
                if (isNew && jobList.Any())
                {
                    // For a new job any match is a conflict, so a new job may reuse neither an
                    // existing id nor an existing name.
                    throw new DataAccessException(DataAccessException.ReasonType.JobAlreadyExists);
                }

                if (!isNew)
                {
                    // The update is rejected as if the job did not exist unless one of the matches
                    // is the job itself; another job that shares only the name does not count.
                    if (!jobList.Any(j => j.JobId == jobConfig.jobId))
                    {
                        throw new DataAccessException(DataAccessException.ReasonType.JobDoesNotExist);
                    }
                }

                // Zero when no match carries this id, which after the checks above happens only
                // for a new job; for an update it is the job's own surrogate key.
                int jobSurrogateId = jobList.Where(j => j.JobId == jobConfig.jobId).Select(j => j.JobSurrogateID).FirstOrDefault();

                //verifying if included virtual machines are already protected.
                if (
                    dataContextAccess.GetTable<Job>()
                        .Where(
                            job =>
                                job.ParentJobSurrogateId != jobSurrogateId
                                && job.AgentId == agentId
                                && job.IsDeleted == false
                                && (from includeItem in jobConfig.sources[0].include select includeItem.startLocation).Contains(job.Name))
                        .ToList()
                        .Any()
                    )
                {
                    // Raised when a non-deleted job of this agent is named like a startLocation in
                    // the first source's include list, unless its ParentJobSurrogateId equals
                    // jobSurrogateId; for a new job, jobs with parent 0 are the ones skipped. Only
                    // sources[0] is read, so an empty sources array throws before this.
                    throw new DataAccessException(DataAccessException.ReasonType.IncludedVMsAlreadyProtected);
                }

                //verifying agent job retention settings.
                int agentRetentionSettingId = 0;
                // The policy-id lookup applies only to Hyper-V and VMware VSS backups with a
                // non-empty RetentionPolicyId; every other case goes straight to the name lookup
                // below.
                if (jobConfig.Type == JobTypeName.HypervVssBackup || jobConfig.Type == JobTypeName.VMwareVssBackup)
                {
                    if (jobConfig.processing.RetentionPolicyId != Guid.Empty)
                    {
                        // Yields 0 when the agent or a matching setting is absent; SingleOrDefault
                        // throws if the agent has more than one setting with this policy id.
                        agentRetentionSettingId =
                            dataContextAccess.GetTable<Linq.Agent>()
                                .Where(a => a.agentID == agentId)
                                .SelectMany(
                                    agent =>
                                        dataContextAccess.GetTable<AgentRetentionSetting>()
                                            .Where(
                                                ars =>
                                                    ars.AgentSurrogateID == agent.AgentSurrogateID &&
                                                    ars.PolicyId == jobConfig.processing.RetentionPolicyId),
                                    (agent, agentRetentionSetting) => agentRetentionSetting.AgentRetentionSettingsId)
                                .SingleOrDefault();
                    }
                }

                // Fallback by the setting's Name, reached when the policy lookup was skipped or
                // found nothing; any other job type is resolved only here.
                if (agentRetentionSettingId == 0)
                {
                    agentRetentionSettingId =
                        dataContextAccess.GetTable<Linq.Agent>()
                            .Where(a => a.agentID == agentId)
                            .SelectMany(
                                agent =>
                                    dataContextAccess.GetTable<AgentRetentionSetting>()
                                        .Where(
                                            ars =>
                                                ars.AgentSurrogateID == agent.AgentSurrogateID &&
                                                ars.Name == jobConfig.processing.retentionId),
                                (agent, agentRetentionSetting) => agentRetentionSetting.AgentRetentionSettingsId)
                            .SingleOrDefault();
                }

                if (agentRetentionSettingId == 0)
                {
                    throw new DataAccessException(DataAccessException.ReasonType.AgentRetentionDoesNotExist);
                }
            }
        }

        #endregion
    }
}
