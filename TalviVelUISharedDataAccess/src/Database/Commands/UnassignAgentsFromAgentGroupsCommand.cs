/*
 * Runs the UnassignAgentsFromAgentGroups stored procedure with both ID lists flattened into
 * comma-separated strings. It makes one call per Execute, without an explicit transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands {
    public class UnassignAgentsFromAgentGroupsCommand : IUnassignAgentsFromAgentGroupsCommand {
        private IDatabaseFactory databaseFactory;

        public UnassignAgentsFromAgentGroupsCommand(IDatabaseFactory databaseFactory) {
            if (databaseFactory == null) {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        public void Execute(List<Guid> agentIds, List<Guid> agentGroupIds) {
            using (IDbConnection connection = databaseFactory.GetDbConnection()) {
                connection.Open();
                IDbCommand command = connection.CreateCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "UnassignAgentsFromAgentGroups";
                // Size -1 declares NVARCHAR(MAX), so the parameter does not cap the list length.
                // Each Guid uses its default ToString format: two agents give two 36-character IDs
                // joined by one comma, 73 characters. An empty list gives an empty string.
                var _agentIdlist = new SqlParameter("@AgentIdsToUnAssign", SqlDbType.NVarChar, -1) {
                    Value =
          string.Join(",", agentIds.Select(a => a.ToString()).ToArray())
                };
                var _agentgroupids = new SqlParameter("@AgentGroupIds", SqlDbType.NVarChar, -1) {
                    Value =
          string.Join(",", agentGroupIds.Select(ag => ag.ToString()).ToArray())
                };
                command.Parameters.Add(_agentIdlist);
                command.Parameters.Add(_agentgroupids);
                command.ExecuteNonQuery();
            }
        }
    }
}
