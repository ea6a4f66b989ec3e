using System;
using System.Data;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// Stores on the agent the highest skipped rate of its undeleted jobs, with the backup status
    /// time of that job, and returns it; null when no job has a rate.
    /// </summary>
    public class UpdateHighestSkippedRateCommand : IUpdateHighestSkippedRateCommand
    {
        internal const string UpdateHighestSkippedRateSql = @"
            UPDATE a SET HighestSkippedRate = j.SkippedRate, LastBackupStatusOfHighestSkippedRate = j.LastBackupStatus
            FROM Agent a
            OUTER APPLY (SELECT TOP 1 SkippedRate, LastBackupStatus FROM Job
                         WHERE AgentId = a.agentID AND IsDeleted = 0 AND SkippedRate IS NOT NULL
                         ORDER BY SkippedRate DESC) j
            WHERE a.agentID = @AgentId

            SELECT HighestSkippedRate FROM Agent WHERE agentID = @AgentId";

        private readonly IDatabaseFactory databaseFactory;

        public UpdateHighestSkippedRateCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public double? Execute(Guid agentId)
        {
            using (var connection = this.databaseFactory.GetDbConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = UpdateHighestSkippedRateSql;
                    command.CommandType = CommandType.Text;
                    command.Parameters.Add(new SqlParameter("@AgentId", agentId));
                    var rate = command.ExecuteScalar();
                    return rate == null || rate == DBNull.Value ? (double?)null : Convert.ToDouble(rate);
                }
            }
        }
    }
}
