using System;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    /// <summary>
    /// Command for updating LastAdHocUpgradeTime column with current server time.
    /// </summary>
    public class UpdateLastAdHocUpgradeTimeCommand
    {
        private readonly IDatabaseFactory databaseFactory;
        /// <summary>
        /// The timestamp comes from the database server clock with offset, not from the web server.
        /// </summary>
        private const string updateQuery = @"UPDATE [Agent] SET [LastAdHocUpgradeTime] = SYSDATETIMEOFFSET() WHERE [Agent].[agentID] = @agentid";

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateLastAdHocUpgradeTimeCommand"/> class.
        /// </summary>
        public UpdateLastAdHocUpgradeTimeCommand()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateLastAdHocUpgradeTimeCommand"/> class.
        /// </summary>
        /// <param name="databaseFactory">The database factory.</param>
        public UpdateLastAdHocUpgradeTimeCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Gets or sets the agent identifier.
        /// </summary>
        public Guid AgentId
        {
            get;

            set;
        }

        /// <summary>
        /// Executes the command against the database context.
        /// </summary>
        public virtual void Execute()
        {
            using (var conn = this.databaseFactory.GetDbConnection())
            {
                conn.Open();

                using (var sql = conn.CreateCommand())
                {
                    sql.CommandText = updateQuery;
                    // An AgentId that matches no agent updates zero rows without any error.
                    sql.Parameters.Add(new SqlParameter("@agentid", this.AgentId));

                    sql.ExecuteNonQuery();
                }
            }
        }
    }
}
