/*
 * Builds a report of custom commands and their schedules for the agents of one company and its
 * direct child companies, running a fixed SQL query across two databases and mapping each row to a
 * DTO.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.CustomCommandCommands
{
    public class LoadCustomCommandReportEntriesCommand : ILoadCustomCommandReportEntriesCommand
    {
        /// <summary>
        /// The CTE picks the company itself plus companies whose parent is it, so only one level of
        /// children is included. The left joins keep companies with no parent, with a null parent
        /// name, and commands with no schedule, with null schedule columns; a command with several
        /// schedules yields one row per schedule.
        /// </summary>
        private const string QueryText = @"
        WITH UserCompanies(ParentCompanyID, CompanyID, CompanyName) AS
                        (SELECT 
				            c.ParentCompanyID,
				            c.CompanyID,
				            c.CompanyName
								FROM [UserManagement]..[Company] c 
                                INNER JOIN (SELECT CompanyID FROM [UserManagement]..[Company] where ParentCompanyID = @companyId or
                                            CompanyID = @companyId) uc 
                        ON c.CompanyID = uc.CompanyID)
            SELECT 
	            pc.CompanyName AS ParentCompanyName,
	            uc.CompanyName,
	            a.AgentName,
	            cc.FileToExecute,
	            ccs.CycleDays,
	            ccs.CycleType,
	            ccs.[Hour],
	            ccs.IsEnabled,
	            ccs.LastDayOfMonth,
	            ccs.[Minute],
	            ccs.[Priority]
            FROM [WebCC]..[CustomCommand] cc
            JOIN [WebCC]..[Agent] a ON cc.AgentId = a.agentID
            JOIN UserCompanies uc ON uc.CompanyID = a.companyID
            LEFT JOIN [UserManagement]..[Company] pc ON pc.CompanyID = uc.ParentCompanyID
            LEFT JOIN [WebCC]..[CustomCommandSchedule] ccs ON ccs.CustomCommandId = cc.CustomCommandId";

        private IDatabaseFactory databaseFactory;

        public LoadCustomCommandReportEntriesCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new System.ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Returns an empty sequence when the company id matches no company or its agents have no
        /// commands.
        /// </summary>
        public IEnumerable<CustomCommandReportEntryDto> Execute(System.Guid companyId)
        {
            using (var dbConnection = this.databaseFactory.GetDbConnection())
            {
                dbConnection.Open();

                using (IDbCommand loadReportUsingCompanyIdCommand = dbConnection.CreateCommand())
                {
                    loadReportUsingCompanyIdCommand.CommandType = CommandType.Text;
                    loadReportUsingCompanyIdCommand.CommandText = QueryText;
                    // The parameter type is inferred from the Guid value, giving a
                    // uniqueidentifier.
                    loadReportUsingCompanyIdCommand.Parameters.Add(new SqlParameter("@companyId", companyId));

                    using (IDataReader reader = loadReportUsingCompanyIdCommand.ExecuteReader())
                    {
                        // All rows are copied into a list before the reader, command and
                        // connection are disposed, so the returned sequence does not depend on an
                        // open connection.
                        var reportEntries = new List<CustomCommandReportEntryDto>();
                        while (reader.Read())
                        {
                             reportEntries.Add(new CustomCommandReportEntryDto(reader));
                        }

                        return reportEntries;
                    }
                }
            }
        }
    }
}
