/*
 * Extends PluginOptions with vSphere settings: CBT, authentication server address, the vCenter
 * connection flag and backup-verification host and datastore. These are read from and written back
 * to SOAP PluginSettings, and some of them depend on agent capabilities.
 */
using TalviVel.Shared;
using TalviVel.UI.Shared.Business.Users;
using TalviVel.Shared.AgentAPI;
using SoapAgentApi = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    [System.Serializable()]
    public class VSpherePluginOptions : PluginOptions
    {
        private AgentVerifyBackupSettings verifyBackupSettings;

        public string AuthenticationServerAddress { get; set; }
        public bool EnableCBT { get; set; }
        public bool IsVCenterConnection { get; set; }

        public override AgentVerifyBackupSettings VerifyBackupSettings
        {
            get
            {
                return this.verifyBackupSettings;
            }
            set
            {
                this.verifyBackupSettings = value;
            }
        }

        internal VSpherePluginOptions(SoapAgentApi.PluginSettings pluginSettings, IAgentInternal agent, bool? agentBackupVerifyEnabled = null)
            : base(pluginSettings, agent)
        {
            // Only settings whose Id is the VMwareVM data source are accepted. Any other Id throws
            // ArgumentException.
            if (pluginSettings.Id != TalviVel.Shared.Constants.DataSourceType.VMwareVM)
            {
                throw new System.ArgumentException("Invalid plugin source type", nameof(pluginSettings));
            }

            this.EnableCBT = pluginSettings.EnableCBT;
            this.AuthenticationServerAddress = pluginSettings.AuthenticationServerAddress;
            this.IsVCenterConnection = pluginSettings.IsVCenterConnection;
            // Created only when the agent supports VM backup verification. Otherwise the field
            // stays null.
            if (agent.AgentFeatures.SupportsVmBackupVerification)
            {
                this.verifyBackupSettings = new AgentVerifyBackupSettings(
                    agentBackupVerifyEnabled,
                    pluginSettings.HostForBackupVerification,
                    pluginSettings.DatastoreForBackupVerification);
            }
        }

        internal override TalviVel.Shared.AgentAPI.SOAP.PluginSettings ToSoapObject()
        {
            SoapAgentApi.PluginSettings soapPluginSettings = base.ToSoapObject();

            // The address is sent only when the agent is an IVsphereAgentInternal that supports
            // integrated vCenter management. Otherwise the value from base.ToSoapObject is left as
            // it is.
            if (this.agent is IVsphereAgentInternal vsphereAgentInternal &&
                vsphereAgentInternal.SupportIntegratedVCenterManagement())
            {
                    soapPluginSettings.AuthenticationServerAddress = this.AuthenticationServerAddress;
            }

            soapPluginSettings.EnableCBT = this.EnableCBT;
            soapPluginSettings.IsVCenterConnection = this.IsVCenterConnection;

            // Host and datastore are sent only when verification is enabled and the agent supports
            // it. In every other case, including null settings, both are set to null.
            if (verifyBackupSettings?.Enabled == true && this.agent.AgentFeatures.SupportsVmBackupVerification)
            {
                soapPluginSettings.DatastoreForBackupVerification = verifyBackupSettings.DataStoreForBackupVerification;
                soapPluginSettings.HostForBackupVerification = verifyBackupSettings.HostForBackupVerification;
            }
            else
            {
                soapPluginSettings.DatastoreForBackupVerification = null;
                soapPluginSettings.HostForBackupVerification = null;
            }

            return soapPluginSettings;
        }
    }
}
