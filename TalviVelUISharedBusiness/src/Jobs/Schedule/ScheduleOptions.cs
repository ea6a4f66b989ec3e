using System;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// How a scheduled backup runs: retention, compression and deferring. Fields of the agent's
    /// options that are not modelled here are carried through from the object it was made from.
    /// </summary>
    [Serializable]
    public class ScheduleOptions
    {
        private readonly SOAP.ScheduleOptions soapObject;

        /// <summary>
        /// A new entry starts with the job's processing settings.
        /// </summary>
        internal ScheduleOptions(IProcessingOptions processingOptions)
        {
            this.soapObject = new SOAP.ScheduleOptions
            {
                RetentionPolicyId = processingOptions.RetentionPolicyId,
                deltaProcessing = true,
                quickFileScan = processingOptions.EnableQuickFileScanning
            };
            this.RetentionName = processingOptions.RetentionName;
            this.CompressionLevel = processingOptions.CompressionLevel;
            this.Deferring = new Deferring(processingOptions.Deferring.BackupTimeWindowMinutes) { EnableDeferring = processingOptions.Deferring.EnableDeferring };
        }

        internal ScheduleOptions(SOAP.ScheduleOptions options)
        {
            this.soapObject = options;
            this.RetentionName = options.retention;
            this.CompressionLevel = options.compressionLevel == null ? null : new CompressionLevel(options.compressionLevel);
            this.Deferring = new Deferring(options.deferAfter);
        }

        public string RetentionName { get; set; }

        public CompressionLevel CompressionLevel { get; set; }

        public Deferring Deferring { get; private set; }

        internal SOAP.ScheduleOptions ToSoapObject()
        {
            SOAP.ScheduleOptions options = TalviVel.Shared.Cloner.Clone(this.soapObject);
            options.retention = this.RetentionName;
            options.compressionLevel = this.CompressionLevel == null ? null : this.CompressionLevel.OriginalValue;
            options.deferAfter = (short)this.Deferring.BackupTimeWindowMinutes;
            return options;
        }
    }
}
