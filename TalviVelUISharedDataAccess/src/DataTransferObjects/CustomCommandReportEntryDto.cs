/*
 * Represents one report row for a custom command: parent company, company, agent and file names,
 * plus an optional schedule entry read from the same reader row.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using System;
    using System.Data;

    using TalviVel.UI.Shared.DataAccess.Helpers;

    public class CustomCommandReportEntryDto
    {
        /// <summary>
        /// This constructor always creates an empty ScheduleEntry, while the reader constructor can
        /// leave it null.
        /// </summary>
        public CustomCommandReportEntryDto()
        {
            this.ScheduleEntry = new CustomCommandScheduleEntryDto();
        }

        public CustomCommandReportEntryDto(IDataReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            this.ParentCompanyName = SqlHelper.GetString(reader, "ParentCompanyName");
            this.CompanyName = SqlHelper.GetString(reader, "CompanyName");
            this.AgentName = SqlHelper.GetString(reader, "AgentName");
            this.FileToExecute = SqlHelper.GetString(reader, "FileToExecute");

            // The schedule is parsed only when the row has a non-empty CycleType. Otherwise
            // ScheduleEntry stays null, and the schedule constructor, which throws on an
            // unrecognised cycle type, is never reached.
            if (!string.IsNullOrEmpty(SqlHelper.GetString(reader, "CycleType")))
            {
                this.ScheduleEntry = new CustomCommandScheduleEntryDto(reader);
            }
        }

        public string ParentCompanyName { get; set; }

        public string CompanyName { get; set; }

        public string AgentName { get; set; }

        public string FileToExecute { get; set; }

        public CustomCommandScheduleEntryDto ScheduleEntry { get; set; }
    }
}
