/*
 * Holds the SQL backup type and transaction-log flag for a backup run, raising property-change
 * notifications when either changes, and writes them into SOAP backup options. Classic SqlServer
 * jobs get the backup type merged into the existing source parameters under the Transaction field.
 * Other SQL job types get their parameters replaced by a backupType pair and an
 * includeTransactionLogs pair. Only the first SOAP source is written.
 */
namespace TalviVel.UI.Shared.Business.Jobs
{
    using System;

    using TalviVel.UI.Shared.Business.Jobs.Processing;

    using BackupType = TalviVel.UI.Shared.Business.Jobs.Processing.BackupType;
    using Constants = TalviVel.Shared.Constants;
    using SoapType = TalviVel.Shared.AgentAPI.SOAP;

    public class SQLBackupOptions : BackupOptions
    {
        #region Fields
        private BackupType backupType;
        private bool includeTransactionLogs;
        private JobType jobType;
        #endregion

        #region Constructors
        internal SQLBackupOptions(
            TalviVel.Shared.AgentAPI.SOAP.JobProcessing jobProcessing,
            Constants.BackupType backupType,
            string fileSystemSeparator,
            JobType jobType)
            : base(jobProcessing, fileSystemSeparator)
        {
            this.backupType = new BackupType(backupType);
            this.jobType = jobType;
            // Transaction logs start included only for a SqlServer2012 job doing a Full backup;
            // every other combination starts with the flag false.
            if (jobType == JobType.SqlServer2012 && backupType == Constants.BackupType.Full)
            {
                this.includeTransactionLogs = true;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the type of SQL backup to perform.
        /// </summary>
        public BackupType BackupType
        {
            get
            {
                return this.backupType;
            }
            set
            {
                // Setting an equal value raises no notification; the same holds for
                // IncludeTransactionLogs.
                if (this.backupType != value)
                {
                    this.backupType = value;
                    this.NotifyPropertyChanged("BackupType");
                }
            }
        }

        public JobType JobType
        {
            get
            {
                return this.jobType;
            }
        }

        /// <summary>
        /// Gets or sets the IncludeTransactionLogs value.
        /// </summary>
        public bool IncludeTransactionLogs
        {
            get
            {
                return this.includeTransactionLogs;
            }
            set
            {
                if (this.includeTransactionLogs != value)
                {
                    this.includeTransactionLogs = value;
                    this.NotifyPropertyChanged("IncludeTransactionLogs");
                }
            }
        }

        #region Methods

        internal override void AddToSoapObject(SoapType.BackupOptions backupOptions)
        {
            if (backupOptions.sources == null)
            {
                // A missing source list is replaced by a single source whose data source type
                // follows the job type: SQL2005 for SqlServer, SqlVss for any other type.
                backupOptions.sources = new[] { this.jobType == JobType.SqlServer ? new SoapType.JobSource(Constants.DataSourceType.SQL2005) : new SoapType.JobSource(Constants.DataSourceType.SqlVss) };
            }

            // A supplied source list must hold at least one source; later sources are left
            // untouched.
            SoapType.JobSource jobSource = backupOptions.sources[0];
            if (this.jobType == JobType.SqlServer)
            {
                jobSource.parameters = this.SetParameters(jobSource);
            }
            else
            {
                // Replaces any existing parameters, and the flag is sent as lowercase true or
                // false.
                jobSource.parameters = new[]
                    {
                         new SoapType.Pair{field = Constants.FieldNames.backupType.ToString(), value = this.backupType.OriginalValue},
                         new SoapType.Pair{field = Constants.FieldNames.includeTransactionLogs.ToString(), value = this.includeTransactionLogs.ToString().ToLowerInvariant()}    
                    };
            }
        }

        /// <summary>
        /// Copies the source's existing pairs into a PairList so that other fields survive, then
        /// sets the Transaction field and returns the resulting array. The transaction-log flag is
        /// not written on this path.
        /// </summary>
        private SoapType.Pair[] SetParameters(SoapType.JobSource jobSource)
        {
            SoapType.PairList list = new SoapType.PairList();

            if (jobSource.parameters != null)
            {
                list.entries = jobSource.parameters;
            }

            // Incremental is sent as the Transaction_Log value, and any other type, such as Full,
            // is sent as its own value. The comparison uses OriginalValue, not the instance.
            if (this.backupType.OriginalValue == BackupType.Incremental.OriginalValue)
            {
                list[Constants.FieldNames.Transaction.ToString()] = BackupType.Transaction_Log.OriginalValue;
            }
            else
            {
                list[Constants.FieldNames.Transaction.ToString()] = this.backupType.OriginalValue;
            }

            return list.entries;
        }

        #endregion
    }
}
