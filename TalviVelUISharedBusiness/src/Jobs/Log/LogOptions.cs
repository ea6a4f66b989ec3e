/*
 * Holds a job's log settings in memory for editing, checks values against business rules, and
 * writes them back as a SOAP JobLogSettings. Two notification paths exist: property-change
 * notifications, and a LogOptionsChangedHandler event. The event fires only for CreateLogFile and
 * PurgeOnlyExpiredLogFiles. Snapshots copy the fields and share the SOAP object, and reverting
 * restores a cloned SOAP object. ToSoapObject clones the stored SOAP object and overlays the
 * edited values.
 */
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TalviVel.UI.Shared.Business.Jobs.Log {
    /// <summary>
    /// Integrates with IHM to manage job log options on objects in memory.
    /// </summary>
    [Serializable]
    public class LogOptions : BusinessObject, ISnapshotable {
        /// <summary>
        /// Inclusive range enforced by MaxLogCopiesToKeep, and only while PurgeOnlyExpiredLogFiles
        /// is false.
        /// </summary>
        public static readonly int LOG_FILES_MINIMUM = 0;
        public static readonly int LOG_FILES_MAXIMUM = 9999;

        private TalviVel.Shared.AgentAPI.SOAP.JobLogSettings soapObject;

        private LogDetailLevel logDetailLevel;
        private bool createLogFile;
        private bool purgeOnlyExpiredLogFiles;
        private int maxLogCopiesToKeep;

        public delegate void LogOptionsChangedHandler(LogOptions logOptions);
        private LogOptions snapshot;

        #region Initialization

        /// <summary>
        /// Adding a handler calls it at once with this instance, so a subscriber sees the current
        /// state without waiting for a change. The value must therefore be non-null.
        /// </summary>
        public event LogOptionsChangedHandler OnJobOptionsChanged {
            add {
                onLogOptionsChanged += value;
                value(this);
            }
            remove {
                onLogOptionsChanged -= value;
            }
        }

        private void NotifyOptionsChanged() {
            if (onLogOptionsChanged != null) {
                onLogOptionsChanged(this);
            }
        }

        private event LogOptionsChangedHandler onLogOptionsChanged;

        /// <summary>
        /// Copies each setting out of the SOAP object and keeps the object for ToSoapObject. A
        /// level string that does not parse still yields a LogDetailLevel.
        /// </summary>
        internal LogOptions(TalviVel.Shared.AgentAPI.SOAP.JobLogSettings jobLogSettings) {
            if (jobLogSettings == null)
                throw new ArgumentNullException("jobLogSettings cannot be null");

            this.soapObject = jobLogSettings;

            this.logDetailLevel = new LogDetailLevel(jobLogSettings.level);
            this.createLogFile = jobLogSettings.createLog;
            this.purgeOnlyExpiredLogFiles = jobLogSettings.purgeExpiredOnly;
            this.maxLogCopiesToKeep = jobLogSettings.maxLogCopies;
        }
        #endregion

        #region Copy Constructors

        /// <summary>
        /// Field-by-field copy used by TakeSnapshot; the SOAP object reference is shared, not
        /// cloned.
        /// </summary>
        private LogOptions(LogOptions other) {
            this.soapObject = other.soapObject;

            this.logDetailLevel = other.logDetailLevel;
            this.createLogFile = other.createLogFile;
            this.purgeOnlyExpiredLogFiles = other.purgeOnlyExpiredLogFiles;
            this.maxLogCopiesToKeep = other.maxLogCopiesToKeep;
        }
        #endregion

        #region Accessors

        public LogDetailLevel DetailLevel {
            get { return logDetailLevel; }
            // The value must be in AllowableDetailLevels. Unlike the two boolean setters, this
            // setter does not raise the options-changed event.
            set {
                if (!AllowableDetailLevels.Contains(value))
                    throw new LogOptionsBusinessException(LogOptionsBusinessException.ReasonType.InvalidDetailLevelSetting);

                if (logDetailLevel != value) {
                    logDetailLevel = value;
                    NotifyPropertyChanged("DetailLevel");
                }
            }
        }


        public bool CreateLogFile {
            get { return createLogFile; }
            // Raises both notifications on every assignment, even when the value is unchanged.
            set {
                createLogFile = value;
                NotifyOptionsChanged();
                NotifyPropertyChanged("CreateLogFile");
            }
        }

        public bool PurgeOnlyExpiredLogFiles {
            get { return purgeOnlyExpiredLogFiles; }
            set {
                purgeOnlyExpiredLogFiles = value;
                NotifyOptionsChanged();
                NotifyPropertyChanged("PurgeOnlyExpiredLogFiles");
            }
        }


        public int MaxLogCopiesToKeep {
            get { return maxLogCopiesToKeep; }
            // With purging limited to expired files, any value is stored unchecked. Otherwise, for
            // example, 10000 throws NumberOfLogFilesToKeepOutOfRange and 9999 is accepted.
            set {
                if (!purgeOnlyExpiredLogFiles) {
                    if (value < LOG_FILES_MINIMUM || value > LOG_FILES_MAXIMUM) {
                        throw new LogOptionsBusinessException(LogOptionsBusinessException.ReasonType.NumberOfLogFilesToKeepOutOfRange);
                    }
                }

                if (maxLogCopiesToKeep != value) {
                    maxLogCopiesToKeep = value;
                    NotifyPropertyChanged("MaxLogCopiesToKeep");
                }
            }
        }


        /// <summary>
        /// Builds a new list on each read. The current level is added when it reports IsUnknown, so
        /// reassigning the current level always passes the DetailLevel check.
        /// </summary>
        public ICollection<LogDetailLevel> AllowableDetailLevels {
            get {
                List<LogDetailLevel> list = new List<LogDetailLevel>();
                list.Add(LogDetailLevel.Directories);
                list.Add(LogDetailLevel.Files);
                list.Add(LogDetailLevel.None);
                list.Add(LogDetailLevel.Summary);

                if (logDetailLevel.IsUnknown) {
                    list.Add(logDetailLevel);
                }

                return new ReadOnlyCollection<LogDetailLevel>(list);
            }
        }
        #endregion

        #region Equality Functions

        /// <summary>
        /// Compares only the four settings; the SOAP object and snapshot are ignored.
        /// </summary>
        public override bool Equals(object obj) {
            LogOptions other = obj as LogOptions;
            if (other == null)
                return false;

            return (
                other.logDetailLevel.Equals(this.logDetailLevel) &&
                other.createLogFile.Equals(this.createLogFile) &&
                other.purgeOnlyExpiredLogFiles.Equals(this.purgeOnlyExpiredLogFiles) &&
                other.maxLogCopiesToKeep.Equals(this.maxLogCopiesToKeep)
            );
        }

        /// <summary>
        /// XORs the same four fields that Equals compares, so equal objects hash alike.
        /// </summary>
        public override int GetHashCode() {
            return (logDetailLevel.GetHashCode() ^ createLogFile.GetHashCode() ^ purgeOnlyExpiredLogFiles.GetHashCode() ^ maxLogCopiesToKeep.GetHashCode());
        }
        #endregion

        #region To String Functions

        public override string ToString() {
            return "DetailLevel=" + logDetailLevel.ToString() + ", CreateLogFile=" + createLogFile.ToString()
                + ", PurgeOnlyExpiredLogFiles=" + purgeOnlyExpiredLogFiles.ToString() + ", MaxLogCopiesToKeep="
                + maxLogCopiesToKeep;
        }
        #endregion

        #region Snapshot Methods

        public void TakeSnapshot() {
            snapshot = new LogOptions(this);
        }

        public void ClearSnapshot() {
            snapshot = null;
        }

        /// <summary>
        /// Restores a clone of the snapshot's SOAP object and the four fields without raising
        /// notifications, then drops the snapshot. Does nothing if no snapshot was taken.
        /// </summary>
        public void RevertToSnapshot() {
            if (snapshot != null) {
                this.soapObject = TalviVel.Shared.Cloner.Clone(snapshot.soapObject);

                this.createLogFile = snapshot.createLogFile;
                this.logDetailLevel = snapshot.logDetailLevel;
                this.maxLogCopiesToKeep = snapshot.maxLogCopiesToKeep;
                this.purgeOnlyExpiredLogFiles = snapshot.purgeOnlyExpiredLogFiles;
                snapshot = null;
            }
        }
        #endregion


        #region SOAP and Serialization

        /// <summary>
        /// Defaults for a new job: Summary detail, log file on, purge expired only, and zero copies
        /// to keep.
        /// </summary>
        internal LogOptions() {
            this.soapObject = new JobLogSettings();

            this.logDetailLevel = LogDetailLevel.Summary;
            this.createLogFile = true;
            this.purgeOnlyExpiredLogFiles = true;
            this.maxLogCopiesToKeep = 0;
        }


        /// <summary>
        /// Works on a clone, so the stored SOAP object is never changed by serialization.
        /// </summary>
        internal JobLogSettings ToSoapObject() {
            TalviVel.Shared.AgentAPI.SOAP.JobLogSettings soapObject = TalviVel.Shared.Cloner.Clone(this.soapObject);

            soapObject.level = this.logDetailLevel.OriginalValue;
            soapObject.maxLogCopies = this.maxLogCopiesToKeep;
            soapObject.purgeExpiredOnly = this.purgeOnlyExpiredLogFiles;
            soapObject.createLog = this.createLogFile;

            return soapObject;
        }
        #endregion
    }

    /// <summary>
    /// Exceptions related to business rules regarding log options
    /// </summary>
    public class LogOptionsBusinessException : BusinessException<LogOptionsBusinessException.ReasonType> {
        public enum ReasonType {
            NumberOfLogFilesToKeepOutOfRange,
            InvalidDetailLevelSetting
        }

        public LogOptionsBusinessException(ReasonType reasonType, Exception innerException)
            : base(reasonType, innerException) {
        }

        public LogOptionsBusinessException(ReasonType reasonType)
            : this(reasonType, (Exception)null) {
        }
    }
}
