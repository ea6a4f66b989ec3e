/*
 * Returns every user ID that the UserAgent table links to one agent, as a list of Guids. The
 * constructor receives the connection factory, and each Execute call opens its own connection
 * through it.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public class LoadUserIDListByAgentIDCommand : ILoadUserIDListByAgentIDCommand
    {
        private IDatabaseFactory databaseFactory;

        internal const String LOAD_USERID_LIST_BY_AGENTID_SQL = "Select [UserID] from [UserAgent] where [AgentID] = @AgentID";

        /// <summary>
        /// Rejecting null here means Execute can use the factory without checking it.
        /// </summary>
        public LoadUserIDListByAgentIDCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        public IEnumerable<Guid> Execute(Guid agentId)
        {
            var retVal = new List<Guid>();
            using (IDbConnection connection = databaseFactory.GetDbConnection())
            {
                connection.Open();
                IDbCommand command = connection.CreateCommand();
                command.CommandText   = LOAD_USERID_LIST_BY_AGENTID_SQL;
                command.CommandType   = CommandType.Text;
                // The agent ID is bound as a parameter, not joined into the SQL text.
                command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@AgentID", agentId));
                IDataReader results = command.ExecuteReader();
                while (results.Read())
                {
                    // Each UserID is turned into text and parsed back into a Guid, so text that is
                    // not a Guid throws FormatException.
                    retVal.Add(new Guid(results["UserID"].ToString()));
                }
            }
            // The list is filled before the connection is disposed, and it is empty, not null,
            // when the agent has no users.
            return retVal;
        }
    }
}
