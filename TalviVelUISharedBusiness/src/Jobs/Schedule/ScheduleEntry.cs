/*
 * Wraps one SOAP schedule entry made of an enabled flag, a cycle and options. It is built either
 * as a new backup operation or from an existing SOAP entry. ToSoapObject validates first and then
 * builds a new SOAP object, taking identifier, operation and legacy from the kept template.
 */
using System;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// One scheduled backup of a job.
    /// </summary>
    [Serializable]
    public class ScheduleEntry : AbstractScheduleEntry
    {
        /// <summary>
        /// Template for ToSoapObject: identifier, operation and legacy are carried through.
        /// </summary>
        private readonly SOAP.ScheduleEntry soapObject;

        internal ScheduleEntry(IProcessingOptions processingOptions)
        {
            // A new entry has only its operation set; identifier and legacy keep their default
            // values.
            this.soapObject = new SOAP.ScheduleEntry { operation = JobOperationTypes.Backup.ToString() };
            this.Options = new ScheduleOptions(processingOptions);
        }

        internal ScheduleEntry(SOAP.ScheduleEntry scheduleEntry)
        {
            this.soapObject = scheduleEntry;
            this.Enabled = scheduleEntry.enabled;
            this.Cycle = new ScheduleCycle(scheduleEntry.cycle);
            this.Options = new ScheduleOptions(scheduleEntry.options);
        }

        public ScheduleOptions Options { get; private set; }

        internal SOAP.ScheduleEntry ToSoapObject()
        {
            // Validate runs first, so an enabled entry with no weekday selected throws
            // ScheduleEntryBusinessException before any SOAP object is built.
            this.Validate();
            SOAP.ScheduleEntry scheduleEntry = new SOAP.ScheduleEntry
            {
                identifier = this.soapObject.identifier,
                operation = this.soapObject.operation,
                legacy = this.soapObject.legacy,
                enabled = this.Enabled,
                cycle = this.Cycle.ToSoapObject(),
                options = this.Options.ToSoapObject()
            };
            return scheduleEntry;
        }
    }
}
