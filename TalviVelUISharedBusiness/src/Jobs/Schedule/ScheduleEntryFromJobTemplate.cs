using TalviVel.UI.Shared.Business.Jobs.Processing;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// This class is only used when loading data from IHC for the purpose of caching (and so avoiding costly SOAP calls).
    /// All modifications should be made on the ScheduleEntry class, and caching will take place as a scheduled job.
    /// This class is the same as IHC's ScheduleEntry class and should be maintained accordingly.
    /// Eventually it should be removed when all references to it have been migrated to use ScheduleEntry.
    /// </summary>
    public class ScheduleEntryFromJobTemplate
    {
        /// <summary>
        /// These are plain data holders with no validation; mapping to and from them happens
        /// elsewhere.
        /// </summary>
        public string RetentionName { get; set; }
        public CompressionLevel CompressionLevel { get; set; }
        /// <summary>
        /// Minutes, matching the deferAfter unit in ProcessingOptions.
        /// </summary>
        public int DeferringTimeInMinutes { get; set; }
        public ScheduleCycle.CycleType Type { get; set; }
        public DaysOfMonth DaysOfMonth { get; set; }
        public DaysOfWeek DaysOfWeek { get; set; }
        public string CustomCycle { get; set; }
        public bool Enabled { get; set; }
    }
}
