namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    using System;
    using System.Text.RegularExpressions;
    using Common;

    /// <summary>Base configuration object for settings that are shared 
    /// between <see cref="AgentConfiguration"/> and <see cref="MachineConfiguration"/></summary>
    [Serializable]
    public abstract class AbstractConfiguration : BusinessObject
    {
        /// <summary>A collection of retentions</summary>
        private RetentionList retentions;

        /// <summary>For serialization</summary>
        protected AbstractConfiguration()
        {
        }

        /// <summary>Save the configuration</summary>
        /// <param name="agentResponse">The response from the agent</param>
        public abstract void Save(out AlertStatus agentResponse);

        /// <summary>Gets or sets the name of the agent</summary>
        public string AgentName { get; set; }

        /// <summary>Gets the bandwidth throttling options</summary>
        public virtual BandwidthThrottlingOptions BandwidthThrottling { get; protected set; }

        /// <summary>Gets the notification options</summary>
        public virtual NotificationOptions Notification { get; protected set; }

        /// <summary>Gets or sets the computer retentions
        /// This sets the Retention setting in computer configuration</summary>
        public virtual RetentionList Retentions
        { 
            get
            {
                return this.retentions;
            }

            set
            {
                // The change notification is raised only when a different list reference is
                // assigned. Assigning the same list again is silent.
                if (this.retentions != value)
                {
                    this.retentions = value;
                    this.NotifyPropertyChanged("Retentions"); 
                }
            }
        }

        #region Public Methods 

        /// <summary>Create a new retention rule</summary>
        /// <returns>The new retention rule</returns>
        public Retention CreateRetention()
        {
            // This delegates to the static factory on RetentionList. The new rule is not added to
            // Retentions here; the caller must add it.
            return RetentionList.CreateRetention();
        }

        #endregion

        /// <summary>Validate AgentName</summary>
        protected void ValidateConfiguration() 
        {
            // A valid name is one or more ASCII letters, digits, underscores or hyphens. An empty
            // name fails because of the "+". Spaces and dots also fail. For example, "Agent_01-b"
            // passes and "Agent 01" fails.
            Regex r = new Regex(@"^[a-zA-Z0-9_\-]+$");
            // Regex.IsMatch throws ArgumentNullException for a null input, so a null AgentName
            // surfaces as that exception rather than as InvalidAgentName.
            if (!r.IsMatch(this.AgentName))
            {
                throw new AgentBusinessException(AgentBusinessException.ReasonType.InvalidAgentName);
            }
        }
    }
}
