/*
 * Holds an agent's plugin settings with their credential record and converts them into the SOAP
 * PluginSettings object used by the agent API. Callers fill the public fields. ToSoapObject reads
 * them, including every CredDto member it maps, so CredDto must be set before the call.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.Shared.Constants;

    public class AgentPluginSettingsDto
    {
        public int Id;
        public string PluginName;
        public string AuthenticationServerAddress;
        public bool EnableApplicationAwareness;
        public bool EnableCbt;
        public bool IsVCenterConnection;
        public int RetryTime;

        public CredentialDto CredDto;
        public System.DateTime CreatedOn;
        public System.DateTime LastUpdatedOn;

        public string DataStoreForBackupVerification
        {
            get;
            set;
        }

        public string HostForBackupVerification
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the credential block first, then the settings object around it. PluginName, not
        /// the numeric Id, becomes the SOAP id. Id, CreatedOn and LastUpdatedOn are not sent.
        /// </summary>
        public PluginSettings ToSoapObject()
        {
            // Enum.Parse here is case-sensitive, so CredDto.CredentialConsumer must match a
            // CredentialConsumer member name exactly. Any other text throws ArgumentException, and
            // a null CredDto throws NullReferenceException.
            var credentials = new Credentials
            {
                Consumer = (CredentialConsumer)System.Enum.Parse(typeof(CredentialConsumer), this.CredDto.CredentialConsumer),
                domain = this.CredDto.Domain,
                method = this.CredDto.CredentialMethod,
                username = this.CredDto.UserName,
                profile = this.CredDto.Profile
            };

            return new PluginSettings
                       {
                           id = this.PluginName,
                           AuthenticationServerAddress = this.AuthenticationServerAddress,
                           credentials = credentials,
                           EnableApplicationAwareness = this.EnableApplicationAwareness,
                           EnableCBT = this.EnableCbt,
                           IsVCenterConnection = this.IsVCenterConnection,
                           retryTimeout = this.RetryTime,
                           DatastoreForBackupVerification = this.DataStoreForBackupVerification,
                           HostForBackupVerification = this.HostForBackupVerification
                       };
        }
    }
}
