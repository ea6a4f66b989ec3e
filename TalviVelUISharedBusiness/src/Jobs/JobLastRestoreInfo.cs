using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// The job last restore information.
    /// </summary>
    [Serializable]
    public class JobLastRestoreInfo : BusinessObject
    {
        private DateTime latestRestoreTime;
        private UInt64 originalSize;
        private int lastWarningNumber;
        private int lastErrorNumber;
        private string jobResult;

        /// <summary>
        /// Copies a restore data transfer object into read-only values; a null object throws
        /// ArgumentNullException.
        /// </summary>
        internal JobLastRestoreInfo(JobLastRestoreDto jobLastRestoreDto)
        {
            if (jobLastRestoreDto == null)
            {
                throw new ArgumentNullException("jobLastRestoreDto");
            }

            this.latestRestoreTime = jobLastRestoreDto.latestRestoreTime;
            // Here the original size stays a raw UInt64, unlike the FileSize used in
            // JobLastBackupInfo.
            this.originalSize = jobLastRestoreDto.originalSize;
            this.lastWarningNumber = jobLastRestoreDto.lastWarningNumber;
            this.lastErrorNumber = jobLastRestoreDto.lastErrorNumber;
            this.jobResult = jobLastRestoreDto.jobResult;
        }

        /// <summary>
        /// Gets the last restore time.
        /// </summary>
        public DateTime LastRestoreTime
        {
            get { return this.latestRestoreTime; }
        }

        /// <summary>
        /// Gets the original size.
        /// </summary>
        public UInt64 OriginalSize
        {
            get { return this.originalSize; }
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
    }
}
