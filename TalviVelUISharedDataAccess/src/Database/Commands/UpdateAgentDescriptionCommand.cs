/*
 * Sets one agent's Description column by ID. It uses either a connection supplied at construction
 * or a fresh one from the factory. A supplied connection is opened if closed, then left open and
 * undisposed for its owner. A factory connection is disposed after each call.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands {
    internal class UpdateAgentDescriptionCommand : IUpdateAgentDescriptionCommand {
        private readonly IDatabaseFactory databaseFactory;
        private readonly IDbConnection connection;

        public UpdateAgentDescriptionCommand(IDatabaseFactory databaseFactory)
          : this(databaseFactory, null) {
        }

        /// <summary>
        /// Instance field initializers run before either constructor body, so the SQL is set even
        /// though it is declared after the first constructor.
        /// </summary>
        internal string UPDATE_AGENT_DESCRIPTION_SQL =
          @"Update Agent Set Description = @Description Where AgentID = @AgentID";

        public UpdateAgentDescriptionCommand(IDatabaseFactory databaseFactory, System.Data.IDbConnection connection) {
            this.connection = connection;
            if (databaseFactory == null) {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        public void Execute(Guid agentId, string description) {
            IDbConnection useConnection = connection ?? databaseFactory.GetDbConnection();

            try {
                // Only a Closed connection is opened, so a shared connection that is already open
                // is reused as it is.
                if (useConnection.State == ConnectionState.Closed) {
                    useConnection.Open();
                }

                IDbCommand command = useConnection.CreateCommand();
                command.CommandText = UPDATE_AGENT_DESCRIPTION_SQL;
                command.CommandType = CommandType.Text;
                command.Parameters.Add(new SqlParameter("@AgentId", agentId));

                var descriptionParameter = new SqlParameter("@Description", SqlDbType.NVarChar, 255);
                descriptionParameter.Value = description;
                command.Parameters.Add(descriptionParameter);

                command.ExecuteNonQuery();
            } finally {
                // Disposal keys off the constructor's connection field, not useConnection, so a
                // caller-owned connection is never closed here.
                if (connection == null && useConnection != null) {
                    useConnection.Dispose();
                }
            }
        }
    }
}
