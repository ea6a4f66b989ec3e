namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    /// <summary>Agent global virtual machine backup verification settings.</summary>
    public class AgentVerifyBackupSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AgentVerifyBackupSettings" /> class.
        /// </summary>
        /// <param name="enabled">The verify backup enabled flag.</param>
        /// <param name="host">Name of the host.</param>
        /// <param name="dataStore">Name of the data store.</param>
        /// <exception cref="AgentConfigurationBusinessException">
        /// Data store name can't be an empty string.
        /// or
        /// Host name can't be an empty string.
        /// </exception>
        public AgentVerifyBackupSettings(bool? enabled, string host, string dataStore)
        {
            this.Enabled = enabled;

            // Only an explicit true requires a host and a data store. Null and false store null
            // for both names, discarding whatever was passed in.
            if (this.Enabled == true)
            {
                // Null, empty and whitespace-only names are all rejected. Because the host is
                // checked first, the host reason is reported when both names are missing.
                if (string.IsNullOrWhiteSpace(host))
                {
                    throw new AgentConfigurationBusinessException(
                        AgentConfigurationBusinessException.ReasonType.AgentVerifyBackupSettingsHostCannotBeNull);
                }

                if (string.IsNullOrWhiteSpace(dataStore))
                {
                    throw new AgentConfigurationBusinessException(
                        AgentConfigurationBusinessException.ReasonType.AgentVerifyBackupSettingsDataStoreCannotBeNull);
                }

                this.HostForBackupVerification = host;
                this.DataStoreForBackupVerification = dataStore;
            }
            else
            {
                this.HostForBackupVerification = null;
                this.DataStoreForBackupVerification = null;
            }
        }

        /// <summary>Gets a value indicating whether [enabled].</summary>
        /// <value>
        /// <c>true</c> if [enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool? Enabled { get; }

        /// <summary>Gets the selected host for the virtual agent.</summary>
        public string HostForBackupVerification { get; }

        /// <summary>Gets the name of the data store.</summary>
        public string DataStoreForBackupVerification { get; }
    }
}
