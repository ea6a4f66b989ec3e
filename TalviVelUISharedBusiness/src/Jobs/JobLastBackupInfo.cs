using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// The job last backup information.
    /// </summary>
    [Serializable]
    public class JobLastBackupInfo : BusinessObject
    {
        private DateTime lastBackupTime;
        private Common.FileSize originalSize;
        private UInt64 lastBackupSize;
        private int lastWarningNumber;
        private int lastErrorNumber;
        private string jobResult;
        private UInt64 lastSuccessfulBackupSize;
        private DateTime lastSuccessfulBackupTime;

        /// <summary>
        /// Copies a data transfer object into read-only values; a null object throws
        /// ArgumentNullException.
        /// </summary>
        internal JobLastBackupInfo(JobLastBackupDto jobLastBackupDto)
        {
            if (jobLastBackupDto == null)
            {
                throw new ArgumentNullException("jobLastBackupDto");
            }

            this.lastBackupTime = jobLastBackupDto.latestBackupTime;
            // Only the original size is wrapped as a FileSize; the other sizes stay as raw UInt64
            // values.
            this.originalSize = new Common.FileSize(jobLastBackupDto.originalSize);
            this.lastBackupSize = jobLastBackupDto.lastBackupSize;
            this.lastWarningNumber = jobLastBackupDto.lastWarningNumber;
            this.lastErrorNumber = jobLastBackupDto.lastErrorNumber;
            this.jobResult = jobLastBackupDto.jobResult;
            this.lastSuccessfulBackupSize = jobLastBackupDto.lastSuccessfulBackupSize;
            // The last successful backup is kept apart from the latest backup, which may have
            // failed.
            this.lastSuccessfulBackupTime = jobLastBackupDto.lastSuccessfulBackupTime;
        }

        /// <summary>
        /// Gets the last backup time.
        /// </summary>
        public DateTime LastBackupTime
        {
            get { return this.lastBackupTime; }
        }

        /// <summary>
        /// Gets the original size.
        /// </summary>
        public Common.FileSize OriginalSize
        {
            get { return this.originalSize; }
        }

        /// <summary>
        /// Gets the last backup size.
        /// </summary>
        public UInt64 LastBackupSize
        {
            get { return this.lastBackupSize; }
        }

        /// <summary>
        /// Gets the last warning number.
        /// </summary>
        public int LastWarningNumber
        {
            get { return this.lastWarningNumber; }
        }

        /// <summary>
        /// Gets the last error number.
        /// </summary>
        public int LastErrorNumber
        {
            get { return this.lastErrorNumber; }
        }

        /// <summary>
        /// Gets the job result.
        /// </summary>
        public string JobResult
        {
            get { return this.jobResult; }
        }

        /// <summary>
        /// Gets the last successful backup size.
        /// </summary>
        public UInt64 LastSuccessfulBackupSize
        {
            get { return this.lastSuccessfulBackupSize; }
        }

        /// <summary>
        /// Gets the last successful backup time.
        /// </summary>
        public DateTime LastSuccessfulBackupTime
        {
            get { return this.lastSuccessfulBackupTime; }
        }
    }
}
