/*
 * Runs the LoadJobStatusReportForCompanies stored procedure for a set of companies and turns each
 * result row into a JobStatusReportEntryDto. A connection from the factory is opened and the three
 * parameters are attached. Rows are then read in order into a list, which is returned once the
 * reader has no more rows.
 */
using TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.DataAccess.Database.Commands;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands
{
    public class LoadJobStatusReportForCompaniesCommand : ILoadJobStatusReportForCompaniesCommand
    {
        private IDatabaseFactory databaseFactory;

        public LoadJobStatusReportForCompaniesCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        public List<JobStatusReportEntryDto> Execute(List<Guid> companyIds, long reportingPeriodInMinutes, bool excludeSuccessfulEntries)
        {
            var jobStatusReportEntries = new List<JobStatusReportEntryDto>();

            using (var databaseConnection = databaseFactory.GetDbConnection())
            {
                databaseConnection.Open();

                IDbCommand command = databaseConnection.CreateCommand();

                command.CommandText = "LoadJobStatusReportForCompanies";
                command.CommandType = CommandType.StoredProcedure;
                // Three minutes expressed in seconds, which is 180, because CommandTimeout takes
                // seconds.
                command.CommandTimeout = (int)TimeSpan.FromMinutes(3).TotalSeconds;

                // The company ids travel as one table-valued parameter, built by a shared helper,
                // rather than as one parameter per id.
                var companyIdsParameter = CommandExtensionMethods.SqlCustomTypeHelpers.ConvertGuidsToDataTable(companyIds, "CompanyIds");
                var reportingPeriodInMinutesParameter = new SqlParameter("@ReportingPeriodInMinutes", SqlDbType.Int);
                var excludeSuccessfulEntriesParameter = new SqlParameter("@ExcludeSuccessfulEntries", SqlDbType.Bit);

                reportingPeriodInMinutesParameter.Value = reportingPeriodInMinutes;
                excludeSuccessfulEntriesParameter.Value = excludeSuccessfulEntries;

                command.Parameters.Add(companyIdsParameter);
                command.Parameters.Add(reportingPeriodInMinutesParameter);
                command.Parameters.Add(excludeSuccessfulEntriesParameter);

                var reader = command.ExecuteReader();

                while (reader.Read())
                {
                    // Each DTO reads its fields from the reader while the reader is positioned on
                    // the current row.
                    var jobStatusReportEntry = new JobStatusReportEntryDto(reader);
                    jobStatusReportEntries.Add(jobStatusReportEntry);
                }

                // An empty list comes back when the procedure returns no rows. The connection is
                // disposed as the using block exits.
                return jobStatusReportEntries;
            }
        }
    }
}
