/*
 * Holds one custom-command schedule entry and converts it to and from other forms. The three
 * source constructors take a SOAP entry, a CustomCommandSchedule record or a data reader row. Each
 * copies the cycle type, enabled flag and priority, then branches on the cycle type, matched
 * without regard to case. Custom keeps only the day string, Daily adds hour and minute, and
 * Monthly also adds the last-day flag. Any other type throws ArgumentException. ToSoapObject runs
 * the reverse mapping.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using System;
    using System.Data;

    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.Shared.Constants;
    using TalviVel.UI.Shared.DataAccess.Helpers;
    using TalviVel.UI.Shared.DataAccess.Linq;

    public class CustomCommandScheduleEntryDto
    {
        /// <summary>
        /// Hour and Minute stay 0 for Custom cycles. LastDayOfMonth stays false for both Custom and
        /// Daily cycles.
        /// </summary>
        public int Hour;

        public int Minute;

        public bool LastDayOfMonth;

        public string CycleType { get; set; }

        /// <summary>
        /// One string whose meaning depends on CycleType: the custom expression, the days of the
        /// week, or the days of the month.
        /// </summary>
        public string CycleDays { get; set; }

        public bool IsEnabled { get; set; }

        public int Priority { get; set; }

        public CustomCommandScheduleEntryDto()
        {
        }

        /// <summary>
        /// The SOAP entry's legacy, identifier and operation values are not copied. The caller
        /// supplies the priority separately.
        /// </summary>
        public CustomCommandScheduleEntryDto(ScheduleEntry entry, int priority)
        {
            this.CycleType = entry.cycle.type;
            this.IsEnabled = entry.enabled;
            this.Priority = priority;

            // Compare with ignoreCase true, so "daily" and "DAILY" both match Daily. CycleType
            // keeps the incoming casing.
            if (string.Compare(entry.cycle.type, ScheduleCycleType.Custom.ToString(), true) == 0)
            {
                this.CycleDays = entry.cycle.custom;
            }
            else if (string.Compare(entry.cycle.type, ScheduleCycleType.Daily.ToString(), true) == 0)
            {
                this.CycleDays = entry.cycle.daysOfWeek;
                this.Hour = entry.cycle.hour;
                this.Minute = entry.cycle.minute;
            }
            else if (string.Compare(entry.cycle.type, ScheduleCycleType.Monthly.ToString(), true) == 0)
            {
                this.CycleDays = entry.cycle.daysOfMonth;
                this.Hour = entry.cycle.hour;
                this.Minute = entry.cycle.minute;
                this.LastDayOfMonth = entry.cycle.lastDayOfMonth;
            }
            else
            {
                throw new ArgumentException("cycle.type");
            }
        }

        public CustomCommandScheduleEntryDto(CustomCommandSchedule schedule)
        {
            this.CycleType = schedule.CycleType;
            this.IsEnabled = schedule.IsEnabled;
            this.Priority = schedule.Priority;

            if (string.Compare(schedule.CycleType, ScheduleCycleType.Custom.ToString(), true) == 0)
            {
                this.CycleDays = schedule.CycleDays;
            }
            else if (string.Compare(schedule.CycleType, ScheduleCycleType.Daily.ToString(), true) == 0)
            {
                this.CycleDays = schedule.CycleDays;
                this.Hour = schedule.Hour;
                this.Minute = schedule.Minute;
            }
            else if (string.Compare(schedule.CycleType, ScheduleCycleType.Monthly.ToString(), true) == 0)
            {
                this.CycleDays = schedule.CycleDays;
                this.Hour = schedule.Hour;
                this.Minute = schedule.Minute;
                this.LastDayOfMonth = schedule.LastDayOfMonth;
            }
            else
            {
                throw new ArgumentException("schedule");
            }
        }

        /// <summary>
        /// Uses ToUpperInvariant instead of string.Compare, so culture does not affect matching. An
        /// empty CycleType matches no branch and throws ArgumentException, which is why
        /// CustomCommandReportEntryDto checks for one first.
        /// </summary>
        public CustomCommandScheduleEntryDto(IDataReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            this.CycleType = SqlHelper.GetString(reader, "CycleType");
            this.IsEnabled = SqlHelper.GetBoolean(reader, "IsEnabled");
            this.Priority = SqlHelper.GetInt(reader, "Priority");

            if (CycleType.ToUpperInvariant() == ScheduleCycleType.Custom.ToString().ToUpperInvariant())
            {
                this.CycleDays = SqlHelper.GetString(reader, "CycleDays");
            }
            else if (CycleType.ToUpperInvariant() == ScheduleCycleType.Daily.ToString().ToUpperInvariant())
            {
                this.CycleDays = SqlHelper.GetString(reader, "CycleDays");
                this.Hour = SqlHelper.GetInt(reader, "Hour");
                this.Minute = SqlHelper.GetInt(reader, "Minute");
            }
            else if (CycleType.ToUpperInvariant() == ScheduleCycleType.Monthly.ToString().ToUpperInvariant())
            {
                this.CycleDays = SqlHelper.GetString(reader, "CycleDays");
                this.Hour = SqlHelper.GetInt(reader, "Hour");
                this.Minute = SqlHelper.GetInt(reader, "Minute");
                this.LastDayOfMonth = SqlHelper.GetBoolean(reader, "LastDayOfMonth");
            }
            else
            {
                throw new ArgumentException("reader");
            }
        }

        /// <summary>
        /// fileToExecute becomes the SOAP identifier, and each entry is marked non-legacy. The
        /// cycle type is rewritten from the enum name, so a stored "daily" is sent as "Daily".
        /// </summary>
        internal ScheduleEntry ToSoapObject(string fileToExecute)
        {
            var soapSchedule = new ScheduleEntry
            {
                legacy = false,
                enabled = this.IsEnabled,
                cycle = new ScheduleCycle(),
                identifier = fileToExecute
            };

            if (string.Compare(this.CycleType, ScheduleCycleType.Custom.ToString(), true) == 0)
            {
                soapSchedule.cycle.type = ScheduleCycleType.Custom.ToString();
                soapSchedule.cycle.custom = this.CycleDays;
            }
            else if (string.Compare(this.CycleType, ScheduleCycleType.Monthly.ToString(), true) == 0)
            {
                soapSchedule.cycle.type = ScheduleCycleType.Monthly.ToString();
                soapSchedule.cycle.daysOfMonth = this.CycleDays;
                soapSchedule.cycle.hour = this.Hour;
                soapSchedule.cycle.minute = this.Minute;
                soapSchedule.cycle.lastDayOfMonth = this.LastDayOfMonth;
            }
            else if (string.Compare(this.CycleType, ScheduleCycleType.Daily.ToString(), true) == 0)
            {
                soapSchedule.cycle.type = ScheduleCycleType.Daily.ToString();
                soapSchedule.cycle.daysOfWeek = this.CycleDays;
                soapSchedule.cycle.hour = this.Hour;
                soapSchedule.cycle.minute = this.Minute;
            }
            else
            {
                // Reached when CycleType is null, empty or unrecognised, for example on an
                // instance made with the parameterless constructor and never filled.
                throw new InvalidOperationException();
            }

            // Set after the branch, so every supported cycle type gets the same TransferToVault
            // operation.
            soapSchedule.operation = ScheduleOperationType.TransferToVault.ToString();

            return soapSchedule;
        }
    }
}
