namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    using System;
    using TalviVel.Shared;
    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.UI.Shared.Business.Common;

    /// <summary>Options that control agent behavior</summary>
    [Serializable]
    public class AgentBehaviorOptions : BusinessObject, ISnapshotable
    {
        /// <summary>The default network detection interval</summary>
        public static readonly uint DEFAULT_NETWORK_DETECTION_INTERVAL = (uint)new TimeSpan(0, 5, 0).TotalSeconds;

        /// <summary>Maximum network detection interval</summary>
        public static readonly uint MAXIMUM_NETWORK_DETECTION_INTERVAL = (uint)new TimeSpan(1, 0, 0, 0).TotalSeconds;

        /// <summary>The soap object this is mapped to</summary>
        private AgentBehaviorSettings soapObject;

        /// <summary>Snapshots of changes</summary>
        private AgentBehaviorOptions snapshot;

        /// <summary>State object for the agent</summary>
        private IAgentInternal agent;

        // Agent Behavior fields  
        private bool restartMissedJobs;
        private bool promptBeforeRestartingMissedJobs;
        private bool restartFailedJobs;
        private bool promptBeforeRestartingFailedJobs;
        private bool promptForBackupOnShutdown;
        private bool preventShutdown;
        private bool promptBeforePreventingShutdown;
        private bool preventSleep;
        private uint networkDetectionIntervalInSeconds;
        private bool useBackupController;

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentBehaviorOptions" /> class. 
        /// This is for serialization 
        /// </summary>
        public AgentBehaviorOptions()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentBehaviorOptions" /> class. 
        /// </summary>
        /// <param name="agentBehaviorSettings">The soap object this maps to</param>
        /// <param name="agent">Our connection to the agent</param>
        internal AgentBehaviorOptions(AgentBehaviorSettings agentBehaviorSettings, IAgentInternal agent)
        {
            // The null check runs before any field is read, so a missing section fails with the
            // parameter name instead of a NullReferenceException.
            if (agentBehaviorSettings == null)
            {
                throw new ArgumentNullException("agentBehaviorSettings");
            }

            this.agent = agent;
            this.soapObject = agentBehaviorSettings;
            this.restartMissedJobs = agentBehaviorSettings.restartMissedJobs;
            this.promptBeforeRestartingMissedJobs = agentBehaviorSettings.promptRestartMissedJobs;
            this.restartFailedJobs = agentBehaviorSettings.restartFailedJobs;
            this.promptBeforeRestartingFailedJobs = agentBehaviorSettings.promptRestartFailedJobs;
            this.promptForBackupOnShutdown = agentBehaviorSettings.promptForBackupOnShutdown;
            this.preventShutdown = agentBehaviorSettings.preventShutdown;
            this.promptBeforePreventingShutdown = agentBehaviorSettings.promptPreventShutdown;
            this.preventSleep = agentBehaviorSettings.preventSleep;
            this.networkDetectionIntervalInSeconds = agentBehaviorSettings.networkDetectionInterval;
            // This goes through the property setter rather than the field, so a true value raises
            // a change notification during construction.
            this.UseBackupController = agentBehaviorSettings.useBackupController;
        }

        /// <summary>Copy constructor</summary>
        /// <param name="other">The object to copy</param>
        private AgentBehaviorOptions(AgentBehaviorOptions other)
        {
            this.agent = other.agent;
            // The soap object is cloned so the snapshot and the live instance never share it, and
            // later edits to one do not reach the other.
            this.soapObject = Cloner.Clone(other.soapObject);
            this.restartMissedJobs = other.restartMissedJobs;
            this.promptBeforeRestartingMissedJobs = other.promptBeforeRestartingMissedJobs;
            this.restartFailedJobs = other.restartFailedJobs;
            this.promptBeforeRestartingFailedJobs = other.promptBeforeRestartingFailedJobs;
            this.promptForBackupOnShutdown = other.promptForBackupOnShutdown;
            this.preventShutdown = other.preventShutdown;
            this.promptBeforePreventingShutdown = other.promptBeforePreventingShutdown;
            this.preventSleep = other.preventSleep;
            this.networkDetectionIntervalInSeconds = other.networkDetectionIntervalInSeconds;
            this.useBackupController = other.useBackupController;
        }

        /// <summary>Gets or sets a value indicating whether we should restart missed jobs</summary>
        public bool RestartMissedJobs
        {
            get
            {
                return this.restartMissedJobs;
            }

            set
            {
                if (this.restartMissedJobs != value)
                {
                    this.restartMissedJobs = value;
                    this.NotifyPropertyChanged("RestartMissedJobs");
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether to prompt user before restarting missed jobs</summary>
        public bool PromptBeforeRestartingMissedJobs
        { 
            get
            {
                return this.promptBeforeRestartingMissedJobs;
            }

            set
            {
                if (this.promptBeforeRestartingMissedJobs != value)
                {
                    this.promptBeforeRestartingMissedJobs = value;
                    this.NotifyPropertyChanged("PromptBeforeRestartingMissedJobs");
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether we should restart failed jobs</summary>
        public bool RestartFailedJobs 
        { 
            get
            {
                return this.restartFailedJobs; 
            }

            set
            {
                if (this.restartFailedJobs != value)
                {
                    this.restartFailedJobs = value;
                    this.NotifyPropertyChanged("RestartFailedJobs");
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether to prompt user before restarting failed jobs</summary>
        public bool PromptBeforeRestartingFailedJobs 
        { 
            get
            {
                return this.promptBeforeRestartingFailedJobs; 
            }

            set
            {
                if (this.promptBeforeRestartingFailedJobs != value)
                {
                    this.promptBeforeRestartingFailedJobs = value;
                    this.NotifyPropertyChanged("PromptBeforeRestartingFailedJobs");
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether to prompt for backup on shutdown</summary>
        public bool PromptForBackupOnShutdown 
        {
            get
            {
                return this.promptForBackupOnShutdown; 
            }

            set
            {
                if (this.promptForBackupOnShutdown != value)
                {
                    this.promptForBackupOnShutdown = value;
                    this.NotifyPropertyChanged("PromptForBackupOnShutdown");
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether to prevent shutdown</summary>
        public bool PreventShutdown
        { 
            get
            {
                return this.preventShutdown;
            }

            set
            {
                if (this.preventShutdown != value)
                {
                    this.preventShutdown = value;
                    this.NotifyPropertyChanged("PreventShutdown");
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether to prompt for before preventing shutdown</summary>
        public bool PromptBeforePreventingShutdown 
        { 
            get
            {
                return this.promptBeforePreventingShutdown; 
            }

            set
            {
                if (this.promptBeforePreventingShutdown != value)
                {
                    this.promptBeforePreventingShutdown = value;
                    this.NotifyPropertyChanged("PromptBeforePreventingShutdown");
                }
            }
        }

        /// <summary>Gets a value indicating whether the control Prompt for Backup on Shutdown is supported.</summary>
        public bool IsPromptForBackupOnShutdownSupported
        {
            get
            {
                // These support checks read the agent's state, so they need the agent passed to
                // the internal constructor. The parameterless constructor leaves it null. The
                // related prompts and prevent sleep are offered only on pre-Vista Windows.
                return this.agent.SystemInfo.OSType.IsPreVistaWindows();
            }
        }

        /// <summary>Gets a value indicating whether the control Prompt Before Preventing Shutdown is supported.</summary>
        public bool IsPromptBeforePreventingShutdownSupported
        {
            get
            {
                return this.agent.SystemInfo.OSType.IsPreVistaWindows();
            }
        }

        /// <summary>Gets or sets a value indicating whether to prevent sleep</summary>
        public bool PreventSleep 
        { 
            get
            {
                return this.preventSleep;
            }

            set
            {
                if (this.preventSleep != value)
                {
                    this.preventSleep = value;
                    this.NotifyPropertyChanged("PreventSleep");
                }
            }
        }

        /// <summary>Gets a value indicating whether the control Prevent Sleep is supported.</summary>
        public bool IsPreventSleepSupported
        {
            get
            {
                return this.agent.SystemInfo.OSType.IsPreVistaWindows();
            }
        }

        /// <summary>Gets or sets the network detection interval</summary>
        public uint NetworkDetectionIntervalInSeconds 
        { 
            get
            {
                return this.networkDetectionIntervalInSeconds; 
            }

            set
            {
                // The upper bound is one day, 86400 seconds, and zero is accepted. The range check
                // runs before the equality check, so an out-of-range value always throws, even if
                // it equals the stored one.
                if (value > MAXIMUM_NETWORK_DETECTION_INTERVAL)
                {
                    throw new AgentBehaviorOptionsBusinessException(AgentBehaviorOptionsBusinessException.ReasonType.NetworkDetectionIntervalOutOfRange);
                }

                if (this.networkDetectionIntervalInSeconds != value)
                {
                    this.networkDetectionIntervalInSeconds = value;
                    this.NotifyPropertyChanged("NetworkDetectionIntervalInSeconds");
                }
            }
        }

        /// <summary>Gets a value indicating whether Backup Controller is enabled
        /// get will only return true if Agent Assistant is available</summary>
        public bool UseBackupController
        {
            get
            {
                // The stored flag is kept even when the agent lacks Agent Assistant. The getter
                // reports false in that case, so the saved choice reappears once support is
                // reported.
                return this.agent.AgentFeatures.SupportsAgentAssistant && this.useBackupController;
            }

            internal set
            {
                if (this.useBackupController != value)
                {
                    this.useBackupController = value;
                    this.NotifyPropertyChanged("UseBackupController");
                }
            }
        }

        /// <summary>Convert object to soap object </summary>
        /// <returns>New Soap object</returns>
        internal AgentBehaviorSettings ToSoapObject()
        {
            // Starting from a clone of the original soap object carries back unchanged any fields
            // this class does not model.
            AgentBehaviorSettings result = Cloner.Clone(this.soapObject);
            
            result.networkDetectionInterval = this.networkDetectionIntervalInSeconds;
            result.preventShutdown = this.preventShutdown;
            result.preventSleep = this.preventSleep;
            result.promptForBackupOnShutdown = this.promptForBackupOnShutdown;
            result.promptPreventShutdown = this.promptBeforePreventingShutdown;
            result.promptRestartFailedJobs = this.promptBeforeRestartingFailedJobs;
            result.promptRestartMissedJobs = this.promptBeforeRestartingMissedJobs;
            result.restartFailedJobs = this.restartFailedJobs;
            result.restartMissedJobs = this.restartMissedJobs;

            return result;
        }

        #region ISnapshotable

        /// <summary>
        /// Take a snapshot of the object so that it can be reverted to later
        /// </summary>
        public void TakeSnapshot()
        {
            // The snapshot is an independent copy made by the copy constructor, including its own
            // clone of the soap object.
            this.snapshot = new AgentBehaviorOptions(this);
        }

        /// <summary>
        /// Remove the current snapshot
        /// </summary>
        public void ClearSnapshot()
        {
            this.snapshot = null;
        }

        /// <summary>
        /// Revert to the snapshot (CLEARSNAPSHOT is called)
        /// </summary>
        public void RevertToSnapshot()
        {
            // Without a snapshot, reverting does nothing. Fields are assigned directly, so no
            // change notifications are raised.
            if (this.snapshot != null)
            {
                this.soapObject = Cloner.Clone(this.snapshot.soapObject);
                this.restartMissedJobs = this.snapshot.restartMissedJobs;
                this.promptBeforeRestartingMissedJobs = this.snapshot.promptBeforeRestartingMissedJobs;
                this.restartFailedJobs = this.snapshot.restartFailedJobs;
                this.promptBeforeRestartingFailedJobs = this.snapshot.promptBeforeRestartingFailedJobs;
                this.promptForBackupOnShutdown = this.snapshot.promptForBackupOnShutdown;
                this.preventShutdown = this.snapshot.preventShutdown;
                this.promptBeforePreventingShutdown = this.snapshot.promptBeforePreventingShutdown;
                this.preventSleep = this.snapshot.preventSleep;
                this.networkDetectionIntervalInSeconds = this.snapshot.networkDetectionIntervalInSeconds;
                // The snapshot is consumed here, so a second revert without a new snapshot has no
                // effect.
                this.snapshot = null;
            }
        }
        #endregion
    }
}
