/*
 * Passes an agent ID and a last-updated time to the InsertIntoAgentLogsUpdated stored procedure
 * inside a transaction on a connection from the factory. The transaction is committed once the
 * call succeeds. On any exception it is rolled back and the exception rethrown, and the using
 * block closes the connection either way.
 */
using System;
using System.Data;
using System.Data.SqlClient;


namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    internal class InsertIntoAgentLogsUpdatedCommand : IInsertIntoAgentLogsUpdatedCommand
    {
        private IDatabaseFactory databaseFactory;

        public InsertIntoAgentLogsUpdatedCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        public void Execute(Guid agentID, DateTime lastUpdated)
        {
            using (IDbConnection conn = databaseFactory.GetDbConnection())
            {
                conn.Open();
                IDbTransaction trans = conn.BeginTransaction();

                try
                {
                    IDbCommand cmd = conn.CreateCommand();

                    cmd.CommandText = "InsertIntoAgentLogsUpdated";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // SqlClient refuses to run a command on a connection with a pending
                    // transaction unless the command is enlisted in it, so this must be set before
                    // executing.
                    cmd.Transaction = trans;

                    cmd.Parameters.Add(new SqlParameter("@AgentID", agentID));
                    cmd.Parameters.Add(new SqlParameter("@LastUpdated", lastUpdated));

                    cmd.ExecuteNonQuery();
                    trans.Commit();
                }
                catch (Exception)
                {
                    trans.Rollback();
                    throw;
                }
            }
        }
    }
}
