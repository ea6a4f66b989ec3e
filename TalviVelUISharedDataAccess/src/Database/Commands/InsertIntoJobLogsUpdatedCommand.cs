/*
 * Sends a job's log state to the InsertIntoJobLogsUpdated stored procedure: the job ID, type,
 * agent, last log update, failing flag and base date from a JobLogStorageDto. Unset dates are
 * first replaced with the earliest value SQL Server's datetime type accepts. The insert then runs
 * in a transaction that commits on success and rolls back and rethrows on any exception.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    internal class InsertIntoJobLogsUpdatedCommand : IInsertIntoJobLogsUpdatedCommand
    {
        private IDatabaseFactory databaseFactory;

        /// <summary>
        /// SqlDateTime overflow. Must be between 1/1/1753 12:00:00AM and 12/31/9999 11:59:59PM. We global rule 
        /// to use this specific date value if the datetime value from the log file is empty.
        /// </summary>
        DateTime SQLMinDateTimeValue = DateTime.Parse("1/1/1753 12:00:00 AM");
        public InsertIntoJobLogsUpdatedCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }


        public void Execute(JobLogStorageDto jobLogStorageDto)
        {
            // DateTime.MinValue is year 1, which would overflow SQL datetime, so an unset
            // last-updated date is sent as 1/1/1753 instead; any other value, including one still
            // before 1753, is passed through unchanged.
            if (jobLogStorageDto.lastUpdated == DateTime.MinValue)
            {
                jobLogStorageDto.lastUpdated = this.SQLMinDateTimeValue;
            }

            // The base date follows the same rule, checked separately from the last-updated date.
            if (jobLogStorageDto.baseDate == DateTime.MinValue)
            {
                jobLogStorageDto.baseDate = this.SQLMinDateTimeValue;
            }

     
            using (IDbConnection conn = databaseFactory.GetDbConnection())
            {
                conn.Open();
                IDbTransaction trans = conn.BeginTransaction();

                try
                {
                    IDbCommand cmd = conn.CreateCommand();

                    cmd.CommandText = "InsertIntoJobLogsUpdated";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The command must be enlisted in the open transaction or SqlClient will
                    // refuse to execute it.
                    cmd.Transaction = trans;

                    cmd.Parameters.Add(new SqlParameter("@JobID", jobLogStorageDto.jobID));
                    cmd.Parameters.Add(new SqlParameter("@Type", jobLogStorageDto.type));
                    cmd.Parameters.Add(new SqlParameter("@AgentID", jobLogStorageDto.agentID));
                    cmd.Parameters.Add(new SqlParameter("@LogLastUpdated", jobLogStorageDto.lastUpdated));
                    cmd.Parameters.Add(new SqlParameter("@IsFailingJob", jobLogStorageDto.isFailingJob));
                    cmd.Parameters.Add(new SqlParameter("@BaseDate", jobLogStorageDto.baseDate));

                    cmd.ExecuteNonQuery();
                    trans.Commit();
                }
                catch (Exception)
                {
                    trans.Rollback();
                    throw;
                }
            }
        }
    }
}
