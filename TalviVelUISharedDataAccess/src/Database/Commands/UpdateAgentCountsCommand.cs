/*
 * Calls the InitializeAgentCounts stored procedure for one agent. The agent ID is sent as a
 * string, and each job status the procedure takes is sent as the ToString() text of its
 * JobStatusResults value. The single call is wrapped in a transaction that is committed on success
 * and rolled back before any exception is rethrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands {
    internal class UpdateAgentCountsCommand : IUpdateAgentCountsCommand {
        private IDatabaseFactory databaseFactory;
        /// <summary>
        /// CommandType.StoredProcedure below makes this text a procedure name rather than SQL.
        /// </summary>
        internal const string UPDATE_COUNTS_COMMAND_TEXT = "InitializeAgentCounts";

        public UpdateAgentCountsCommand(IDatabaseFactory databaseFactory) {
            if (databaseFactory == null) {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        public void Execute(Guid agentId) {
            using (IDbConnection connection = databaseFactory.GetDbConnection()) {
                connection.Open();
                IDbTransaction transaction = connection.BeginTransaction();
                try {
                    IDbCommand command = connection.CreateCommand();
                    command.Transaction = transaction;
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = UPDATE_COUNTS_COMMAND_TEXT;

                    // The default 36-character Guid text fits within the 38-character size.
                    var agentIdParam = new SqlParameter("@AgentID", SqlDbType.VarChar, 38);
                    agentIdParam.Value = agentId.ToString();
                    command.Parameters.Add(agentIdParam);

                    // The same variable is reused for every parameter. Each assignment creates a
                    // new SqlParameter, so the ones already added to the command are unaffected.
                    agentIdParam = new SqlParameter("@Failed", SqlDbType.VarChar, 50);
                    agentIdParam.Value = JobStatusResults.Failed.ToString();
                    command.Parameters.Add(agentIdParam);

                    agentIdParam = new SqlParameter("@CompletedWithWarnings", SqlDbType.VarChar, 50);
                    agentIdParam.Value = JobStatusResults.CompletedWithWarnings.ToString();
                    command.Parameters.Add(agentIdParam);

                    agentIdParam = new SqlParameter("@CompletedWithErrors", SqlDbType.VarChar, 50);
                    agentIdParam.Value = JobStatusResults.CompletedWithErrors.ToString();
                    command.Parameters.Add(agentIdParam);

                    agentIdParam = new SqlParameter("@Completed", SqlDbType.VarChar, 50);
                    agentIdParam.Value = JobStatusResults.Completed.ToString();
                    command.Parameters.Add(agentIdParam);

                    agentIdParam = new SqlParameter("@Cancelled", SqlDbType.VarChar, 50);
                    agentIdParam.Value = JobStatusResults.Cancelled.ToString();
                    command.Parameters.Add(agentIdParam);

                    agentIdParam = new SqlParameter("@NoFiles", SqlDbType.VarChar, 50);
                    agentIdParam.Value = JobStatusResults.NoFiles.ToString();
                    command.Parameters.Add(agentIdParam);

                    agentIdParam = new SqlParameter("@Skipped", SqlDbType.VarChar, 50);
                    agentIdParam.Value = JobStatusResults.Skipped.ToString();
                    command.Parameters.Add(agentIdParam);

                    // Eight parameters are sent in all, the agent ID plus seven statuses, and the
                    // procedure has to declare each of these names.
                    command.ExecuteNonQuery();
                    transaction.Commit();
                }
                catch (Exception) {
                    transaction.Rollback();
                    throw;
                }
            }
        }
    }
}
