/*
 * Removes one agent group by id through a single stored procedure call, on a connection opened and
 * disposed within Execute.
 */
using System.Data;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentGroupCommands
{
    public class DeleteAgentGroupCommand : IDeleteAgentGroupCommand
    {
        private IDatabaseFactory databaseFactory;

        public DeleteAgentGroupCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new System.ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// The id goes as a typed uniqueidentifier, and the affected-row count is discarded, so
        /// callers are not told whether a group existed.
        /// </summary>
        public void Execute(System.Guid agentGroupId)
        {
            using (var dbConnection = this.databaseFactory.GetDbConnection())
            {
                dbConnection.Open();
                var sqlCommand = dbConnection.CreateCommand();
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "RemoveAgentGroup";
                sqlCommand.Parameters.Add(new SqlParameter("@AgentGroupID", SqlDbType.UniqueIdentifier) { Value = agentGroupId });
                sqlCommand.ExecuteNonQuery();
            }
        }
    }
}
