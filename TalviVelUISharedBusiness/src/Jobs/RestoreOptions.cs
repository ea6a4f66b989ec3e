using TalviVel.UI.Shared.Business.Jobs.Restore;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Restore Options included when submitting a restore request to an agent. This only covers restore generic options,
    /// use other Restore Options classes to handle job specific restore options.
    /// </summary>
    public class RestoreOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RestoreOptions"/> class.
        /// </summary>
        internal RestoreOptions()
        {
            // A new instance restores to the original location until changed, and the alternate
            // location options start null.
            this.restoreToOriginalLocation = true; // Default to restore to original location
        }

        /// <summary>
        /// Get or set the restore to original location option. This option determines where the agent instructs Transfer Engine to restore
        /// the specified items. When this option is checked, Transfer will restore the files to their original location on protected server,
        /// and ignores the alternate location options. Leave this option unchecked to specify an alternate location option, see below.
        /// </summary>
        public bool RestoreToOriginalLocation
        {
            get { return this.restoreToOriginalLocation; }
            set { this.restoreToOriginalLocation = value; }
        }
        /// <summary>
        /// Get or set the current alternate location options. Though optional, this option must be set in some form to provide Transfer Engine necessary properties
        /// to locate the restored items.
        /// </summary>
        public AlternateLocationOptions AlternateLocationOptions
        {
            get { return this.alternateLocationOptions; }
            set { this.alternateLocationOptions = value; }
        }

        #region Private Members

        /// <summary>
        /// Restore to original location flag.
        /// </summary>
        private bool restoreToOriginalLocation;

        /// <summary>
        /// Alternate location restore options.
        /// </summary>
        private AlternateLocationOptions alternateLocationOptions;

        #endregion
    }
}
