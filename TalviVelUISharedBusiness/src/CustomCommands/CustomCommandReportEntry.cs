/*
 * Flattens a custom-command report DTO into display strings plus an optional schedule entry.
 */
using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.CustomCommands
{
    public class CustomCommandReportEntry
    {
        public CustomCommandReportEntry()
        {}

        public CustomCommandReportEntry(CustomCommandReportEntryDto dto)
        {
            // A null DTO is rejected at once.
            if (dto == null) throw new ArgumentNullException("dto");

            ParentCompany = dto.ParentCompanyName;
            Company = dto.CompanyName;
            Agent = dto.AgentName;
            // This holds the file to execute, not a command object.
            CustomCommand = dto.FileToExecute;

            // ScheduleEntry stays null when the DTO has none, so readers must handle a missing
            // schedule.
            if (dto.ScheduleEntry != null)
            {
                ScheduleEntry = new CustomCommandScheduleEntry(dto.ScheduleEntry);
            }
        }

        public string ParentCompany { get; set; }
        public string Company { get; set; }
        public string Agent { get; set; }
        public string CustomCommand { get; set; }

        public CustomCommandScheduleEntry ScheduleEntry { get; set; }
    }
}
