/*
 * Sets IsRebootRequired to 1 on the Agent row with the given ID, using a fresh connection and a
 * parameterised UPDATE. When no row is changed it logs a warning instead of throwing, so the
 * caller gets no signal that the agent was missing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.DataAccess.Database.WebCcCommands
{
    public sealed class MarkAgentAsRebootRequiredCommand
    {
        private readonly IWebCcDatabase database;

        /// <summary>
        /// The table name is unqualified, so it resolves in the connection's current database.
        /// </summary>
        private const string UPDATE_AGENT_SET_REBOOT_REQUIRED = @"UPDATE Agent SET IsRebootRequired= 1 WHERE agentID = @AgentId";

        #region Constructor
        internal MarkAgentAsRebootRequiredCommand(IWebCcDatabase database)
        {
            if (database == null)
            {
                throw new ArgumentException("database");
            }

            this.database = database;
        }
        #endregion

        #region Methods
        public void Execute(Guid agentId)
        {
            using (var dbConnection = database.GetDbConnection())
            {
                dbConnection.Open();
                using (var dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.CommandText = UPDATE_AGENT_SET_REBOOT_REQUIRED;
                    dbCommand.CommandType = CommandType.Text;
                    dbCommand.Parameters.Add(new SqlParameter("@AgentId", agentId));

                    int rowsAffected = dbCommand.ExecuteNonQuery();

                    // Zero affected rows means no agent has this ID. In that case nothing is
                    // written and only the warning records it.
                    if (rowsAffected == 0)
                    {
                        LogManager.Logger.Warning("Didn't update agent with ID {0} to mark as requiring a reboot", agentId);
                    }
                }
            }
        }
        #endregion
    }
}
