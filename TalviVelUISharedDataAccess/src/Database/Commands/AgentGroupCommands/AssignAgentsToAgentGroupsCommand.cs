/*
 * Runs one stored procedure that links a set of agents to a set of agent groups, passing both sets
 * of ids as comma-joined text over a connection that is opened and disposed within the call.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentGroupCommands
{
    public class AssignAgentsToAgentGroupsCommand : IAssignAgentsToAgentGroupsCommand
    {
        private IDatabaseFactory databaseFactory;

        /// <summary>
        /// The factory is required; a null one fails at construction rather than at the first
        /// Execute.
        /// </summary>
        public AssignAgentsToAgentGroupsCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new System.ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        public void Execute(List<System.Guid> agentIds, List<System.Guid> agentGroupIds)
        {
            using (var dbConnection = this.databaseFactory.GetDbConnection())
            {
                dbConnection.Open();
                var sqlCommand = dbConnection.CreateCommand();
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "AssignAgentsToAgentGroups";
                // Size -1 makes the parameter nvarchar(max), so the client puts no length cap on
                // the joined list.
                var agentIdsToAssignParameter = new SqlParameter("@AgentIdsToAssign", SqlDbType.NVarChar, -1);
                // Each Guid is written in its default hyphenated form and joined with commas, so
                // two ids give "id1,id2"; an empty list gives an empty string.
                agentIdsToAssignParameter.Value = string.Join(",", agentIds.Select(a => a.ToString()).ToArray());
                var agentGroupIdsParameter = new SqlParameter("@AgentGroupIds", SqlDbType.NVarChar, -1);
                agentGroupIdsParameter.Value = string.Join(",", agentGroupIds.Select(ag => ag.ToString()).ToArray());
                sqlCommand.Parameters.Add(agentIdsToAssignParameter);
                sqlCommand.Parameters.Add(agentGroupIdsParameter);
                sqlCommand.ExecuteNonQuery();
            }
        }
    }
}
