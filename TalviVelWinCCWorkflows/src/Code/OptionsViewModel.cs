using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Log;
using TalviVel.UI.Shared.Business.Jobs.Mount;
using TalviVel.UI.Shared.Business.Jobs.Restore;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Log detail and bandwidth of a restore, starting from the values of its restore options;
    /// ValidateSaveData.SaveOptions writes them back.
    /// </summary>
    public class OptionsViewModel : ViewModelBase
    {
        private LogDetailLevel logDetailLevel;
        private bool useAllAvailableBandwidth;

        public OptionsViewModel(WinCCWizardModel parentModel)
            : base(parentModel)
        {
            this.ReadOptions(parentModel.RestoreOptions);
        }

        protected OptionsViewModel(AbstractRestoreOptions restoreOptions)
        {
            this.ReadOptions(restoreOptions);
        }

        private void ReadOptions(AbstractRestoreOptions restoreOptions)
        {
            if (restoreOptions != null)
            {
                this.logDetailLevel = restoreOptions.LogDetailLevel;
                this.useAllAvailableBandwidth = !restoreOptions.EnableBandwidthThrottling;
            }
        }

        public LogDetailLevel[] LogDetailLevels
        {
            get { return new LogDetailLevel[] { LogDetailLevel.None, LogDetailLevel.Summary, LogDetailLevel.Directories, LogDetailLevel.Files }; }
        }

        public LogDetailLevel LogDetailLevel
        {
            get { return this.logDetailLevel; }
            set
            {
                this.logDetailLevel = value;
                this.OnPropertyChanged("LogDetailLevel");
            }
        }

        public bool UseAllAvailableBandwidth
        {
            get { return this.useAllAvailableBandwidth; }
            set
            {
                this.useAllAvailableBandwidth = value;
                this.OnPropertyChanged("UseAllAvailableBandwidth");
            }
        }
    }

    /// <summary>
    /// Adds the idle time after which the agent ends an unused share, in minutes.
    /// </summary>
    public class ShareOptionViewModel : OptionsViewModel
    {
        private string mountTimeout;

        public ShareOptionViewModel(IJob job, AbstractRestoreOptions restoreOptions)
            : base(restoreOptions)
        {
            this.mountTimeout = restoreOptions.MountOptions.MountTimeout.ToString();
        }

        public string MountTimeout
        {
            get { return this.mountTimeout; }
            set
            {
                this.mountTimeout = value;
                this.OnPropertyChanged("MountTimeout");
                this.OnPropertyChanged("ShowMountTimeoutWarning");
            }
        }

        /// <summary>
        /// True while the idle time is not a whole number of minutes in the range the agent takes.
        /// </summary>
        public bool ShowMountTimeoutWarning
        {
            get
            {
                uint minutes;
                return !uint.TryParse(this.mountTimeout, out minutes) ||
                    minutes < MountOptions.MININUM_MOUNT_IDLE_TIME || minutes > MountOptions.MAXIMUM_MOUNT_IDLE_TIME;
            }
        }
    }

    /// <summary>
    /// The options of the vSphere restore wizard, kept for the whole wizard.
    /// </summary>
    public class VRAOptionViewModel : ShareOptionViewModel
    {
        public VRAOptionViewModel(IJob job, AbstractRestoreOptions restoreOptions)
            : base(job, restoreOptions)
        {
        }

        /// <summary>
        /// Back to the defaults a new restore mode starts with.
        /// </summary>
        public void ResetProperties()
        {
            this.LogDetailLevel = LogDetailLevel.Summary;
            this.UseAllAvailableBandwidth = true;
            this.MountTimeout = MountOptions.DEFAULT_MOUNT_IDLE_TIME.ToString();
        }
    }
}
