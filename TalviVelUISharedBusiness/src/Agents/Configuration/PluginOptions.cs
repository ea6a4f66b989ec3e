/*
 * Holds a data-source plugin's settings and credentials for an agent, with a business exception
 * type whose reasons cover credential and SQL instance failures. PluginOptions keeps the received
 * SOAP settings and builds credentials from them through a factory created with the plugin's data
 * source id. Callers can replace the credentials or have the agent test them. ToSoapObject
 * rebuilds the SOAP settings from a clone with the current credentials.
 */
using System;

using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Common;

using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared;
using Constants = TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    public class PluginOptionsBusinessException : BusinessException<PluginOptionsBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            CredentialGeneralFailure,
            InvalidCredentials,
            CredentialConnectionError,
            CredentialInsufficientPermissions,
            CredentialMethodUnsupported,
            CredentialConsumerUnsupported,
            CredentialInsufficientPermissionsForAtLeastOneSqlInstance,
            CredentialsInvalidForAtLeastOneSqlInstance,
            CredentialNoPasswordOrJobId,
            AtLeastOneSqlInstanceOffline
        }

        /// <summary>
        /// Optional text passed as the single message format argument; it is null when not
        /// supplied.
        /// </summary>
        private string message;

        public PluginOptionsBusinessException(ReasonType reasonType, string message, Exception innerException)
            : base(reasonType, innerException)
        {
            this.message = message;
        }

        public PluginOptionsBusinessException(ReasonType reasonType, Exception innerException)
            : this(reasonType, null, innerException)
        { }

        public PluginOptionsBusinessException(ReasonType reasonType, string message)
            : this(reasonType, message, null)
        { }

        public PluginOptionsBusinessException(ReasonType reasonType)
            : this(reasonType, null, null)
        { }

        protected override object[] GetMessageFormatObjects()
        {
            return new object[]
            {
                (this.message != null)
                ? this.message
                : null
            };
        }
    }

    [Serializable]
    public class PluginOptions : BusinessObject
    {
        internal IAgentInternal agent;
        /// <summary>
        /// The received settings, whose Id fixes the data source type; ToSoapObject clones them so
        /// other fields pass through unchanged.
        /// </summary>
        protected PluginSettings soapObject;
        protected TalviVel.UI.Shared.Business.Common.Credentials credentials;

        public virtual AgentVerifyBackupSettings VerifyBackupSettings { get; set; }

        internal PluginOptions(PluginSettings pluginSettings, IAgentInternal agent)
        {
            if (pluginSettings == null)
            {
                throw new ArgumentNullException("pluginSettings");
            }
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            this.soapObject = pluginSettings;
            this.agent = agent;

            // InitializeCredentials is virtual and runs inside this constructor, so an override in
            // a derived class executes before that class's own constructor body.
            this.InitializeCredentials(this.soapObject.credentials);
        }

        /// <summary>
        /// The factory is created with the plugin's data source id and turns the SOAP credentials
        /// into the business credentials object stored in the credentials field.
        /// </summary>
        protected virtual void InitializeCredentials(TalviVel.Shared.AgentAPI.SOAP.Credentials credentials)
        {
            CredentialFactory credFactory = new CredentialFactory(this.soapObject.Id);
            this.credentials = credFactory.GetCredentials(credentials);
        }

        /// <summary>
        /// A null credentials field leaves the cloned SOAP credentials as received instead of
        /// clearing them.
        /// </summary>
        internal virtual PluginSettings ToSoapObject()
        {
            PluginSettings clonedPluginSettings = Cloner.Clone(this.soapObject);
            if (this.credentials != null)
            {
                clonedPluginSettings.credentials = this.credentials.ToSoapObject();
            }
            return clonedPluginSettings;
        }

        internal Constants.DataSourceType SourceType
        {
            get { return this.soapObject.Id; }
        }

        public TalviVel.UI.Shared.Business.Common.Credentials Credentials
        {
            get
            {
                return this.credentials;
            }
            set
            {
                if (this.credentials != value)
                {
                    this.credentials = value;
                    NotifyPropertyChanged("Credentials");
                }
            }
        }

        /// <summary>
        /// Reports the agent's capability; TestCredentials itself does not check it.
        /// </summary>
        public bool CanTestCredentials
        {
            get
            {
                return this.agent.CanVerifyCredentials;
            }
        }

        /// <summary>
        /// Passes this object, including any credentials not yet saved, to the agent's
        /// VerifyCredentials.
        /// </summary>
        public void TestCredentials()
        {
            this.agent.VerifyCredentials(this);
        }
    }
}
