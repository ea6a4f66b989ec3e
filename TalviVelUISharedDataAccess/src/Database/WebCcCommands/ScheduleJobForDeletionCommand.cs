/*
 * Records a deletion request for one job and for each of its child jobs that is not deleted. Each
 * request is stored as a scheduled deletion row due after a grace period read from site
 * configuration. The agent's counts are then refreshed through a stored procedure. The parent row
 * is submitted before the child rows are built, so the children can copy its Id as their parent
 * reference. All of this runs inside one transaction scope, and any exception rethrows before
 * Complete is reached.
 */
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.Linq;
using System;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Transactions;

namespace TalviVel.UI.Shared.DataAccess.Database.WebCcCommands
{
    public class ScheduleJobForDeletionCommand
    {
        /// <summary>
        /// Name of the stored procedure that UpdateAgentCounts runs once the scheduled deletions
        /// are saved.
        /// </summary>
        internal const string UpdateCountsCommandText = "InitializeAgentCounts";

        private readonly IWebCcDatabase webCcDatabase;

        public ScheduleJobForDeletionCommand(IWebCcDatabase webCcDatabase)
        {
            if (webCcDatabase == null) throw new ArgumentNullException("webCcDatabase");

            this.webCcDatabase = webCcDatabase;
        }

        /// <summary>
        /// The agent ID and user ID may not be the empty GUID, and the job ID may not be null or
        /// empty. The user lookup throws when it finds no match. So does the job lookup, which
        /// matches on both job ID and agent ID, and so do the company and configuration lookups.
        /// </summary>
        internal void Execute(Guid agentId, string jobId, Guid deletedByUserId)
        {
            if (agentId == Guid.Empty)
                throw new ArgumentException("AgentId was the empty GUID", "agentId");

            if (String.IsNullOrEmpty(jobId))
                throw new ArgumentException("JobId was not specified", "jobId");

            if (deletedByUserId == Guid.Empty)
                throw new ArgumentException("UserId was the empty GUID", "deletedByUserId");

            // The data context writes and the stored procedure call below happen inside this
            // scope. Complete is reached only after all of them succeed.
            using (var transaction = new TransactionScope())
            {
                try
                {
                    using (var dataContext = this.webCcDatabase.GetDataContext())
                    {
                        // These options load each job's Agent and VaultRegistration along with the
                        // job, because CreateScheduledDeletionEntryForJob reads both. LINQ to SQL
                        // accepts LoadOptions only before the context runs its first query, so
                        // this has to come before the lookups.
                        var options = new DataLoadOptions();
                        options.LoadWith<Job>(j => j.Agent);
                        options.LoadWith<Job>(j => j.VaultRegistration);
                        dataContext.DataContext.LoadOptions = options;

                        var user = dataContext.GetTable<UserForWebCC>().Single(u => u.UserID == deletedByUserId);

                        var job = dataContext.GetTable<Job>().Single(j => j.JobId == jobId && j.AgentId == agentId);
                        // This query is deferred. It runs only when the child entries are
                        // enumerated further down, and by then the parent job has been loaded.
                        var childJobs = dataContext.GetTable<Job>().Where(j => j.ParentJobSurrogateId != null
                                                                               && j.ParentJobSurrogateId == job.JobSurrogateID
                                                                               && j.IsDeleted == false);

                        var jobCompany = dataContext.GetTable<CompanyPartial>().Single(c => c.CompanyID == job.Agent.companyID);
                        var deletionConfig = dataContext.GetTable<SiteConfigurationForWebCC>().Single(sc => sc.ConfigKey == "VaultDeletionGracePeriodDays");

                        var scheduledDeletions = dataContext.GetTableForModification<ScheduledDeletion>();
                        var scheduledDeletion = CreateScheduledDeletionEntryForJob(user, job, jobCompany, deletionConfig);
                        scheduledDeletions.InsertOnSubmit(scheduledDeletion);
                        // The parent entry is saved first so that any value the submit assigns to
                        // its Id is in place before the child entries copy it.
                        dataContext.DataContext.SubmitChanges();

                        // Each child entry is built with the parent's scheduled deletion passed
                        // in. That gives the child its ParentScheduledDeletionId and can change
                        // its deletion type.
                        var scheduledDeletionsForChildJobs = childJobs.Select(childJob => CreateScheduledDeletionEntryForJob(user, childJob, jobCompany, deletionConfig, scheduledDeletion));
                        scheduledDeletions.InsertAllOnSubmit(scheduledDeletionsForChildJobs);
                        dataContext.DataContext.SubmitChanges();
                    }

                    // This separate connection is opened only after both submits succeed, and it
                    // is used only for the count refresh.
                    using (var connection = this.webCcDatabase.GetDbConnection())
                    {
                        connection.Open();
                        UpdateAgentCounts(agentId, connection);
                    }

                    transaction.Complete();
                }
                catch (Exception)
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// ScheduledDeletionTime is the current UTC time plus the configured number of days, parsed
        /// with the invariant culture. A value of "7.5" gives seven and a half days, and a
        /// non-numeric value throws FormatException. VaultComputerId.Value throws if the job has no
        /// vault computer. DeletionRequestDate is read separately, so it can differ slightly from
        /// the base of ScheduledDeletionTime.
        /// </summary>
        private static ScheduledDeletion CreateScheduledDeletionEntryForJob(UserForWebCC user, Job job, CompanyPartial jobCompany, SiteConfigurationForWebCC deletionConfig, ScheduledDeletion parentScheduledDeletion = null)
        {
            var deletionType = GetScheduledDeletionType(job, parentScheduledDeletion);

            return new ScheduledDeletion()
            {
                AgentId = job.AgentId,
                AgentName = job.Agent.agentName,
                AgentSurrogateId = job.Agent.AgentSurrogateID,
                CompanyId = jobCompany.CompanyID,
                CompanyName = jobCompany.CompanyName,
                DeletionRequestedByUserId = user.UserID,
                DeletionRequestedByUserName = user.UserName,
                JobId = job.JobId,
                JobName = job.Name,
                JobSurrogateId = job.JobSurrogateID,
                ScheduledDeletionTime = DateTimeOffset.UtcNow.AddDays(Double.Parse(deletionConfig.ConfigValue, CultureInfo.InvariantCulture)),
                VaultComputerId = job.VaultComputerId.Value,
                VaultId = job.VaultRegistration.VaultId,
                VaultName = job.VaultRegistration.VaultName,
                DeletionType = deletionType,
                ParentScheduledDeletionId = parentScheduledDeletion?.Id,
                DeletionRequestDate = DateTimeOffset.UtcNow,
                VaultAddress = job.VaultRegistration.VaultAddresses,
                VaultComputerName = job.VaultRegistration.ComputerName
            };
        }

        /// <summary>
        /// VMware and Hyper-V backup jobs get "BackupPlan" when they have no parent entry and
        /// "VirtualMachine" when they do. Every other job type gets "Job", whether or not it has a
        /// parent.
        /// </summary>
        private static string GetScheduledDeletionType(Job job, ScheduledDeletion parentScheduledDeletion)
        {
            if (job.Type == JobTypeName.VMwareBackup.ToString()
                || job.Type == JobTypeName.HyperVBackup.ToString())
            {
                if (parentScheduledDeletion == null)
                {
                    return "BackupPlan";
                }
                else
                {
                    return "VirtualMachine";
                }
            }
            else
            {
                return "Job";
            }
        }

        private static void UpdateAgentCounts(Guid agentId, IDbConnection dbConnection)
        {
            using (var command = dbConnection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = UpdateCountsCommandText;

                // The agent ID is sent as text. Guid.ToString gives 36 characters, which fits the
                // 38-character parameter. The remaining parameters pass the names of job status
                // results as strings.
                command.Parameters.Add(new SqlParameter("@AgentID", SqlDbType.VarChar, 38) { Value = agentId.ToString() });
                command.Parameters.Add(new SqlParameter("@Failed", SqlDbType.VarChar, 50) { Value = JobStatusResults.Failed.ToString() });
                command.Parameters.Add(new SqlParameter("@CompletedWithWarnings", SqlDbType.VarChar, 50) { Value = JobStatusResults.CompletedWithWarnings.ToString() });
                command.Parameters.Add(new SqlParameter("@CompletedWithErrors", SqlDbType.VarChar, 50) { Value = JobStatusResults.CompletedWithErrors.ToString() });
                command.Parameters.Add(new SqlParameter("@Completed", SqlDbType.VarChar, 50) { Value = JobStatusResults.Completed.ToString() });
                command.Parameters.Add(new SqlParameter("@Cancelled", SqlDbType.VarChar, 50) { Value = JobStatusResults.Cancelled.ToString() });
                command.Parameters.Add(new SqlParameter("@NoFiles", SqlDbType.VarChar, 50) { Value = JobStatusResults.NoFilesToBackup.ToString() });
                command.Parameters.Add(new SqlParameter("@Skipped", SqlDbType.VarChar, 50) { Value = JobStatusResults.SkippedDueToBandwidthRestriction.ToString() });

                command.ExecuteNonQuery();
            }
        }
    }
}
