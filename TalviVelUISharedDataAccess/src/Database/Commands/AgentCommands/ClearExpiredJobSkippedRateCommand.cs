using System;
using System.Data;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// Clears the skipped rate of the agent's jobs whose last backup status is missing or older
    /// than the given number of days, the rule the job repository applies when it loads jobs.
    /// </summary>
    public class ClearExpiredJobSkippedRateCommand : IClearExpiredJobSkippedRateCommand
    {
        internal const string ClearExpiredJobSkippedRateSql = @"
            UPDATE Job SET SkippedRate = NULL
            WHERE AgentId = @AgentId AND SkippedRate IS NOT NULL
                AND (LastBackupStatus IS NULL OR LastBackupStatus < DATEADD(day, -@Days, GETUTCDATE()))";

        private readonly IDatabaseFactory databaseFactory;

        public ClearExpiredJobSkippedRateCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void Execute(Guid agentId, int skippedRateLifeDurationInDays)
        {
            using (var connection = this.databaseFactory.GetDbConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = ClearExpiredJobSkippedRateSql;
                    command.CommandType = CommandType.Text;
                    command.Parameters.Add(new SqlParameter("@AgentId", agentId));
                    command.Parameters.Add(new SqlParameter("@Days", skippedRateLifeDurationInDays));
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
