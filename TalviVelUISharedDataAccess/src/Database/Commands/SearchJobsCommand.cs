/*
 * Runs the LoadJobSearchResultList stored procedure for a company and user and maps each returned
 * row into a JobInfoDto. Each DTO also carries a JobLastBackupDto built from the same columns.
 * Execute passes the caller's filter text and IDs as parameters and collects the rows in the order
 * the procedure returns them. The static mapper does all column reads and type conversions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Helpers;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public class SearchJobsCommand : ISearchJobsCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public SearchJobsCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Executes the in a way such that jobs are returned from all descendant companies.
        /// This method explicitly allows the caller to request jobs only for the SpecifiedUser
        /// and not from the entire company.
        /// </summary>
        /// <param name="whereClause">Where clause.</param>
        /// <param name="companyId">Company ID.</param>
        /// <param name="userId">UserId to use when fetching jobs.</param>
        /// <param name="includeAllAgentsInCompany">Optionally limit the returned jobs to only agent owned by the requesting user.</param>
        public List<JobInfoDto> Execute(string whereClause, Guid companyId, Guid userId, bool includeAllAgentsInCompany)
        {
            var jobInfoDtos = new List<JobInfoDto>();

            using (var connection = databaseFactory.GetDbConnection())
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "LoadJobSearchResultList";
                command.CommandType = CommandType.StoredProcedure;
                // The filter text is sent as NVarChar with a size of 1000, so a longer clause is
                // cut to its first 1000 characters.
                command.Parameters.Add(new SqlParameter("@WhereClause", SqlDbType.NVarChar, 1000) { Value = whereClause });
                // The GUIDs are sent as text. Guid.ToString() gives the 36-character hyphenated
                // form, which fits the 38-character size.
                command.Parameters.Add(new SqlParameter("@CompanyID", SqlDbType.VarChar, 38) { Value = companyId.ToString() });
                command.Parameters.Add(new SqlParameter("@UserID", SqlDbType.VarChar, 38) { Value = userId.ToString() });
                command.Parameters.Add(new SqlParameter("@IncludeAllAgentsInCompany", SqlDbType.Bit) { Value = includeAllAgentsInCompany });

                var dataReader = command.ExecuteReader();
                // When the procedure returns no rows, the list stays empty rather than null.
                while (dataReader.Read())
                {
                    JobInfoDto jobInfoDto = CreateJobInfoDtoFromDataReader(dataReader);
                    jobInfoDtos.Add(jobInfoDto);
                }
            }

            return jobInfoDtos;
        }

        /// <summary>
        /// Creates the job info dto from data reader.
        /// </summary>
        /// <param name="dataReader">Data reader.</param>
        internal static JobInfoDto CreateJobInfoDtoFromDataReader(IDataReader dataReader)
        {
            // Columns cast directly, such as JobID, name and agentID, throw InvalidCastException
            // on DBNull or on a different stored type. Convert widens compatible types: an int
            // OriginalSize of 500 becomes 500L, where a (long) cast of the boxed int would throw.
            // IsCustomJob is always false for rows from this procedure.
            var jobInfoDto = new JobInfoDto()
            {
                Id = (string)dataReader["JobID"],
                Name = (string)dataReader["name"],
                Description = SqlHelper.GetString(dataReader, "description"),
                JobType = (string)dataReader["JobType"],
                AgentId = (Guid)dataReader["agentID"],
                AgentName = (string)dataReader["AgentName"],
                ComputerName = SqlHelper.GetString(dataReader, "ComputerName"),
                StatusType = (string)dataReader["Type"],
                LastStatus = (string)dataReader["LastStatus"],
                IsNative = Convert.ToBoolean(dataReader["isNative"]),
                OriginalSize = Convert.ToInt64(dataReader["OriginalSize"]),
                LogFile = SqlHelper.GetString(dataReader, "LogFile"),
                CreatedDateTime = Convert.ToDateTime(dataReader["DateTime"]),
                IsCustomJob = false,
                IsDeferred = Convert.ToBoolean(dataReader["IsDeferred"]),
                AgentTimeZone = SqlHelper.GetString(dataReader, "TimeZone"),
                ScheduledVaultDeletionTime = SqlHelper.GetNullableDateTimeOffset(dataReader, "ScheduledDeletionTime")
            };

            // The last backup details repeat LastStatus, OriginalSize and DateTime from the same
            // row. The last successful backup time is set to DateTime.MinValue rather than read
            // from the row.
            var jobLastBackupDto = new JobLastBackupDto();
            jobLastBackupDto.jobResult = (string)dataReader["LastStatus"];
            jobLastBackupDto.originalSize = Convert.ToInt64(dataReader["OriginalSize"]);
            jobLastBackupDto.latestBackupTime = Convert.ToDateTime(dataReader["DateTime"]);
            jobLastBackupDto.lastSuccessfulBackupTime = DateTime.MinValue;

            jobInfoDto.JobLastBackupDto = jobLastBackupDto;

            return jobInfoDto;
        }
    }
}
