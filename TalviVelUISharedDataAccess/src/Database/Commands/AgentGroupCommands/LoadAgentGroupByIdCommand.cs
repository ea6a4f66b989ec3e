/*
 * Reads one agent group by id through a stored procedure and maps the first returned row into a
 * DTO, giving null when no row comes back.
 */
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentGroupCommands
{
    public class LoadAgentGroupByIdCommand : ILoadAgentGroupByIdCommand
    {
        private IDatabaseFactory databaseFactory;

        public LoadAgentGroupByIdCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new System.ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// The connection is disposed when the method returns, so the DTO is built from the reader
        /// before leaving the using block.
        /// </summary>
        public AgentGroupDto Execute(System.Guid agentGroupId)
        {
            using (var dbConnection = this.databaseFactory.GetDbConnection())
            {
                dbConnection.Open();
                // Stays null unless a row is read, which is how callers see a missing group.
                AgentGroupDto group = null;
                var loadGroupSqlCommand = dbConnection.CreateCommand();
                loadGroupSqlCommand.CommandType = CommandType.StoredProcedure;
                loadGroupSqlCommand.CommandText = "LoadAgentGroup";
                loadGroupSqlCommand.Parameters.Add(new SqlParameter("@AgentGroupID", SqlDbType.UniqueIdentifier) { Value = agentGroupId });
                var groupReader = loadGroupSqlCommand.ExecuteReader();
                // Only the first row is read; any further rows the procedure returns are ignored.
                if (groupReader.Read())
                {
                    group = new AgentGroupDto(groupReader);
                }

                return group;
            }
        }
    }
}
