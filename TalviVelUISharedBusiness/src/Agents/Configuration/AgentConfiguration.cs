namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    using System;
    using TalviVel.Shared;
    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.UI.Shared.Logging;

    /// <summary>Configuration information for an agent</summary>
    [Serializable]
    public class AgentConfiguration : AbstractConfiguration
    {
        /// <summary>0 is the lowest priority</summary>
        public const int MIN_SERVICE_PRIORITY_LEVEL = 0;

        /// <summary>9 is the highest priority</summary>
        public const int MAX_SERVICE_PRIORITY_LEVEL = 9;

        /// <summary>
        /// The soap object this maps to 
        /// AgentConfiguration is not largely mapped to the soap object, each profile has its own mapping
        /// This is used when dealing with SAVEAGENTCONFIGURATION soap calls
        /// </summary>
        private TalviVel.Shared.AgentAPI.SOAP.AgentConfiguration soapObject;

        /// <summary>State object for the agent</summary>
        private IAgentInternal agent;
        
        /// <summary>Priority of the backup service running on the agent and client computers</summary>
        private int servicePriority;

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentConfiguration" /> class. This is for serialization
        /// </summary>
        public AgentConfiguration()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentConfiguration" /> class.
        /// </summary>
        /// <param name="agentConfiguration">The soap object to map</param>
        /// <param name="agent">Our connection to the agent</param>
        internal AgentConfiguration(TalviVel.Shared.AgentAPI.SOAP.AgentConfiguration agentConfiguration, IAgentInternal agent)
        {
            // Both the soap object and the agent are required. The sub-options below read the
            // agent for feature and system information.
            this.soapObject = agentConfiguration ?? throw new ArgumentNullException("agentConfiguration");
            this.agent = agent != null ? agent : throw new ArgumentNullException("agent");

            // Each option object maps its own section of the soap object. The behaviour and
            // bandwidth sections throw if they are null.
            this.AgentBehavior = new AgentBehaviorOptions(agentConfiguration.agentBehavior, agent);
            this.BandwidthThrottling = new BandwidthThrottlingOptions(agentConfiguration.bandwidthThrottling);
            this.Notification = new NotificationOptions(agentConfiguration.notification, agent);
               
            this.Plugins = new Plugins(agentConfiguration, agent);
            
            // An out-of-range priority is logged and clamped to 0..9, so 12 becomes 9 and -1
            // becomes 0. The clamped value is written back into the soap object, so the clone in
            // ToSoapObject also carries it.
            if (agentConfiguration.servicePriority > MAX_SERVICE_PRIORITY_LEVEL)
            {
                LogManager.Logger.Warning("Agent {0} has invalid ServicePriority value of  {1}", agent.SystemInfo.SystemName, agentConfiguration.servicePriority);
                agentConfiguration.servicePriority = MAX_SERVICE_PRIORITY_LEVEL; // limit to the highest priority
            }
            
            if (agentConfiguration.servicePriority < MIN_SERVICE_PRIORITY_LEVEL)
            {
                LogManager.Logger.Warning("Agent {0} has invalid ServicePriority value of  {1}", agent.SystemInfo.SystemName, agentConfiguration.servicePriority);
                agentConfiguration.servicePriority = MIN_SERVICE_PRIORITY_LEVEL;
            }
            
            this.Retentions = new RetentionList(agentConfiguration.retentions);
            this.servicePriority = agentConfiguration.servicePriority;
            // The signature returned with the loaded configuration is kept so it can be sent back
            // unchanged on save.
            this.Signature = agentConfiguration.signature;
            if (agentConfiguration.fileLockManager != null)
            {
                this.FileLockManagerSettings = new FileLockManagerSettings(agentConfiguration.fileLockManager, agent);
            }
            
            // Auto upgrade settings are mapped only when the agent both sends them and reports
            // support. Otherwise they are null, and ToSoapObject then sends a null section.
            if (agentConfiguration.autoUpgradeSettings != null && this.SupportsAutoUpgrade)
            {
                this.AutoUpgradeSettings = new AutoUpgradeSettings
                {
                    EnableAutoUpgrade = agentConfiguration.autoUpgradeSettings.autoUpgrade
                };
            }
            else
            {
                this.AutoUpgradeSettings = null;
            }
        }

        #region Public Properties 

        /// <summary>
        /// Gets the bandwidth throttling options 
        /// This maps to the BandwidthThrottling setting in the agent configuration
        /// </summary>
        public sealed override BandwidthThrottlingOptions BandwidthThrottling { get; protected set; }

        /// <summary>
        /// Gets the notification options 
        /// This maps to the Notification setting in the agent configuration
        /// This is a list of notification email settings (like who to notify and when)
        /// </summary>
        public sealed override NotificationOptions Notification { get; protected set; }

        /// <summary>
        /// Gets or sets the agent retentions.
        /// This maps to the Retention setting in the agent configuration
        /// </summary>
        public sealed override RetentionList Retentions { get; set; }

        /// <summary>
        /// Gets the agent behavior options
        /// This maps to the AgentBehavior setting in the agent configuration
        /// This tells the agent what to do about schedules, shutdown vs running computer, etc
        /// </summary>
        public virtual AgentBehaviorOptions AgentBehavior { get; private set; }

        /// <summary>
        /// Gets the file lock manager
        /// </summary>
        public virtual FileLockManagerSettings FileLockManagerSettings { get; set; }

        /// <summary>
        /// Gets the agent plugins options
        /// This maps to the Plugins settings in the agent configuration
        /// </summary>
        public virtual Plugins Plugins { get; private set; }

        /// <summary>Gets or sets the AutoUpgradeSettings</summary>
        public virtual AutoUpgradeSettings AutoUpgradeSettings { get; set; }
        #endregion

        /// <summary>Gets or sets the service priority</summary>
        public int ServicePriority 
        { 
            get
            {
                return this.servicePriority;
            }

            set
            {
                if (this.servicePriority != value)
                {
                    this.servicePriority = value;
                    this.NotifyPropertyChanged("ServicePriority");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Signature of the agent configuration
        /// This is returned when the agent's configuration is loaded
        /// </summary>
        internal string Signature { private get; set; }  
        
        /// <summary>Save the configuration settings on the agent</summary>
        /// <param name="agentResponse">The response from the agent</param>
        public override void Save(out AlertStatus agentResponse)
        {
            this.agent.SaveAgentConfiguration(this, out agentResponse);
        }

        /// <summary>Save the configuration, specify whether to use cached data</summary>
        /// <param name="maxValidityHoursForCachedData">How many hours old cached data can be</param>
        /// <param name="agentResponse">Status from the agent</param>
        public void SaveWithCache(int maxValidityHoursForCachedData, out AlertStatus agentResponse)
        {
            // Saving with cached data is only possible through IAgentAPI. Any other agent
            // implementation throws InvalidAgentType.
            var cachingAgent = this.agent as IAgentAPI;

            if (cachingAgent == null)
            {
                throw new AgentConfigurationBusinessException(AgentConfigurationBusinessException.ReasonType.InvalidAgentType);
            }

            cachingAgent.SaveAgentConfigurationWithCache(this, maxValidityHoursForCachedData, out agentResponse);
        }

        /// <summary>Does the agent support auto upgrade</summary>
        public bool SupportsAutoUpgrade
        {
            get
            {
                return this.agent.AgentFeatures.SupportsAutoUpgrade;
            }
        }

        /// <summary>Does the agent support agent backup vm verification changes</summary>
        public bool SupportsVmBackupVerification
        {
            get
            {
                return this.agent.AgentFeatures.SupportsVmBackupVerification;
            }
        }

        /// <summary>Convert to a soap object</summary>
        /// <returns>A new soap object</returns>
        internal TalviVel.Shared.AgentAPI.SOAP.AgentConfiguration ToSoapObject()
        {
            // Cloning preserves soap fields that this class does not model. The sections below
            // then overwrite the modelled ones.
            TalviVel.Shared.AgentAPI.SOAP.AgentConfiguration result = Cloner.Clone(this.soapObject);
            
            result.signature = this.Signature;
            result.agentBehavior = this.AgentBehavior.ToSoapObject();
            result.bandwidthThrottling = this.BandwidthThrottling.ToSoapObject();
            result.notification = this.Notification.ToSoapObject();
            result.servicePriority = this.servicePriority;
            result.retentions = this.Retentions.ToSoapObject();
            // When no file lock manager was loaded, this sends null.
            result.fileLockManager = this.FileLockManagerSettings?.ToSoapObject();

            if (this.Plugins.VSphereOptions != null)
            {
                if (this.SupportsVmBackupVerification)
                {
                    // The "specified" flag is true only when Enabled has a value. For example, a
                    // null Enabled leaves the field unspecified, and false is sent as specified
                    // false.
                    result.verifyBackupEnabledSpecified = this.Plugins.VSphereOptions.VerifyBackupSettings?.Enabled != null;
                    result.verifyBackupEnabled = this.Plugins.VSphereOptions.VerifyBackupSettings?.Enabled == true;
                }
                else
                {
                    // Agents without VM verification support never receive the verification flag.
                    result.verifyBackupEnabledSpecified = false;
                    result.verifyBackupEnabled = false;
                }
                
                var soapVSphereSetting = this.Plugins.VSphereOptions.ToSoapObject();

                // The plugin array is replaced by a single vSphere entry. When VSphereOptions is
                // null, the cloned plugin array is left as loaded.
                result.plugins = new PluginSettings[1];
                result.plugins[0] = soapVSphereSetting;
            }

            if (this.AutoUpgradeSettings != null)
            {
                // Settings that are present but not supported by the agent stop the conversion
                // with an exception instead of being sent.
                if (!this.SupportsAutoUpgrade)
                {
                    throw new AgentBusinessException(AgentBusinessException.ReasonType.AutoUpgradeIsNotSupported);
                }

                result.autoUpgradeSettings = this.AutoUpgradeSettings.ToSoapObject();
            }
            else
            {
                // A null section omits auto upgrade settings from the saved configuration.
                result.autoUpgradeSettings = null;
            }

            return result;
        }
    }
}
