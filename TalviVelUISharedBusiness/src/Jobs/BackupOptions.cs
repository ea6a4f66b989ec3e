namespace TalviVel.UI.Shared.Business.Jobs
{
    using System;

    using SOAP = TalviVel.Shared.AgentAPI.SOAP;

    /// <summary>
    /// Options of one backup run, built from the job's processing settings; subclasses add their
    /// data sources to the request.
    /// </summary>
    [Serializable]
    public class BackupOptions : BusinessObject
    {
        private readonly SOAP.JobProcessing jobProcessing;
        private bool enableQuickFileScanning;

        internal BackupOptions(SOAP.JobProcessing jobProcessing, string fileSystemSeparator)
        {
            if (jobProcessing == null)
            {
                throw new ArgumentNullException("jobProcessing");
            }

            this.jobProcessing = jobProcessing;
            this.enableQuickFileScanning = jobProcessing.quickFileScan;
        }

        public bool EnableQuickFileScanning
        {
            get
            {
                return this.enableQuickFileScanning;
            }

            protected set
            {
                if (this.enableQuickFileScanning != value)
                {
                    this.enableQuickFileScanning = value;
                    this.NotifyPropertyChanged("EnableQuickFileScanning");
                }
            }
        }

        /// <summary>
        /// Works on a clone of the processing settings, so the job's own object never changes.
        /// </summary>
        internal virtual SOAP.BackupOptions ToSoapObject()
        {
            SOAP.BackupOptions backupOptions = new SOAP.BackupOptions { processing = TalviVel.Shared.Cloner.Clone(this.jobProcessing) };
            backupOptions.processing.quickFileScan = this.EnableQuickFileScanning;
            this.AddToSoapObject(backupOptions);
            return backupOptions;
        }

        internal virtual void AddToSoapObject(SOAP.BackupOptions backupOptions)
        {
        }
    }
}
