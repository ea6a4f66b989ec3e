using System;

namespace TalviVel.UI.Shared.Business.Jobs.Processing
{
    /// <summary>
    /// Deferring of a backup: when enabled, the backup stops after its time window, sent to the
    /// agent as deferAfter minutes (0 when disabled).
    /// </summary>
    [Serializable]
    public class Deferring : BusinessObject
    {
        /// <summary>
        /// Eight hours, the window a new job starts with.
        /// </summary>
        internal const int DefaultBackupTimeWindowMinutes = 480;

        private bool enableDeferring;
        private int backupTimeWindowMinutes;

        public Deferring() : this(DefaultBackupTimeWindowMinutes)
        {
        }

        /// <summary>
        /// A window of 0 minutes means deferring is off.
        /// </summary>
        public Deferring(int backupTimeWindowMinutes)
        {
            this.enableDeferring = backupTimeWindowMinutes > 0;
            this.backupTimeWindowMinutes = backupTimeWindowMinutes;
        }

        public bool EnableDeferring
        {
            get { return this.enableDeferring; }
            set
            {
                if (this.enableDeferring != value)
                {
                    this.enableDeferring = value;
                    this.NotifyPropertyChanged("EnableDeferring");
                }
            }
        }

        public int BackupTimeWindowMinutes
        {
            get { return this.enableDeferring ? this.backupTimeWindowMinutes : 0; }
            set
            {
                if (this.backupTimeWindowMinutes != value)
                {
                    this.backupTimeWindowMinutes = value;
                    this.NotifyPropertyChanged("BackupTimeWindowMinutes");
                }
            }
        }
    }
}
