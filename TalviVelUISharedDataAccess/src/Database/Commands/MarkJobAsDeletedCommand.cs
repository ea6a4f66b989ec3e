/*
 * Soft-deletes a job and its direct child jobs for one agent, then runs a stored procedure that
 * recomputes that agent's counts. Both steps run inside one TransactionScope. First the job's
 * surrogate id is looked up, then the matching rows are flagged and submitted. Only after that is
 * a separate connection opened for the procedure, so it sees the flagged rows. The scope is
 * completed only after both steps succeed.
 */
using System;
using System.Data;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.DataAccess.Database;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public class MarkJobAsDeletedCommand : IMarkJobAsDeletedCommand
    {
        /// <summary>
        /// Name of the stored procedure run after the jobs are flagged.
        /// </summary>
        internal const string UpdateCountsCommandText = "InitializeAgentCounts";

        private readonly IDatabaseFactory databaseFactory;

        public MarkJobAsDeletedCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null) throw new ArgumentNullException("databaseFactory");
            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Throws if no job with jobId exists for agentId, or if more than one does.
        /// deletedByUserId is only written to jobs that do not already record a deleter.
        /// </summary>
        public void Execute(Guid agentId, string jobId, Guid? deletedByUserId)
        {
            // One timestamp is taken before the loop, so every flagged row gets the same deletion
            // date.
            var transactionDate = DateTime.UtcNow;

            using (var transaction = new TransactionScope())
            {
                try
                {
                    using (var dataConnection = this.databaseFactory.GetDataContext())
                    {
                        // Single throws InvalidOperationException when the job is missing or
                        // duplicated for this agent. The exception leaves through the catch and
                        // the changes are not committed.
                        var jobSurrogateId = dataConnection.GetTable<Job>()
                            .Where(j => j.JobId == jobId && j.AgentId == agentId)
                            .Select(j => j.JobSurrogateID).Single();        
                        
                        // This matches the job itself plus jobs whose parent is that job, which is
                        // one level only. A grandchild is not flagged. The parentheses make the
                        // agent filter apply to both branches.
                        var jobsQuery = from j in dataConnection.GetTable<Job>()
                                        where (j.JobId == jobId ||
                                        j.ParentJobSurrogateId == jobSurrogateId)
                                        && j.AgentId == agentId
                                        select j;

                        foreach (var job in jobsQuery)
                        {
                            job.IsDeleted = true;
                            job.DeletionDate = transactionDate;
                            // An existing deleter is kept. For example, a child deleted earlier by
                            // another user keeps that user, but its deletion date is overwritten.
                            job.DeletedByUserId = job.DeletedByUserId ?? deletedByUserId;
                            job.VaultRegistrationId = null;
                        }
                        // All tracked edits are written in one SubmitChanges. This must come
                        // before the procedure so that the recount includes these rows.
                        dataConnection.DataContext.SubmitChanges();
                    }

                    // A second connection from the factory is opened inside the same scope.
                    using (var dbConnection = databaseFactory.GetDbConnection())
                    {
                        dbConnection.Open();

                        using (var sprocCommand = dbConnection.CreateCommand())
                        {
                            sprocCommand.CommandType = CommandType.StoredProcedure;
                            sprocCommand.CommandText = UpdateCountsCommandText;

                            SqlParameter param;
                            // The agent id is sent in its string form. A formatted Guid is 36
                            // characters, which fits the 38-character VarChar.
                            param = new SqlParameter("@AgentID", SqlDbType.VarChar, 38);
                            param.Value = agentId.ToString();
                            sprocCommand.Parameters.Add(param);

                            // Each status parameter carries the string form of a JobStatusResults
                            // member as VarChar(50).
                            param = new SqlParameter("@Failed", SqlDbType.VarChar, 50);
                            param.Value = JobStatusResults.Failed.ToString();
                            sprocCommand.Parameters.Add(param);

                            param = new SqlParameter("@CompletedWithWarnings", SqlDbType.VarChar, 50);
                            param.Value = JobStatusResults.CompletedWithWarnings.ToString();
                            sprocCommand.Parameters.Add(param);

                            param = new SqlParameter("@CompletedWithErrors", SqlDbType.VarChar, 50);
                            param.Value = JobStatusResults.CompletedWithErrors.ToString();
                            sprocCommand.Parameters.Add(param);

                            param = new SqlParameter("@Completed", SqlDbType.VarChar, 50);
                            param.Value = JobStatusResults.Completed.ToString();
                            sprocCommand.Parameters.Add(param);

                            param = new SqlParameter("@Cancelled", SqlDbType.VarChar, 50);
                            param.Value = JobStatusResults.Cancelled.ToString();
                            sprocCommand.Parameters.Add(param);

                            param = new SqlParameter("@NoFiles", SqlDbType.VarChar, 50);
                            param.Value = JobStatusResults.NoFiles.ToString();
                            sprocCommand.Parameters.Add(param);

                            param = new SqlParameter("@Skipped", SqlDbType.VarChar, 50);
                            param.Value = JobStatusResults.Skipped.ToString();
                            sprocCommand.Parameters.Add(param);

                            sprocCommand.ExecuteNonQuery();
                        }
                    }

                    // This is reached only if both the update and the procedure succeed. Without
                    // Complete, disposing the scope does not commit.
                    transaction.Complete();
                }
                catch (Exception)
                {
                    transaction.Rollback();
                    // Rethrows with the original stack trace after the catch block's handling.
                    throw;
                }
            }
        }
    }
}
