using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Common
{
    /// <summary>
    /// Reasons a mail server login is refused.
    /// </summary>
    public class MailServerCredentialsBusinessException : BusinessException<MailServerCredentialsBusinessException.ReasonType>
    {
        public MailServerCredentialsBusinessException(ReasonType reasonType) : base(reasonType)
        { }

        public enum ReasonType
        {
            UsernameRequired
        }
    }

    /// <summary>
    /// Login used by the agent to send notification mail. The mail server may need no login; a
    /// password without a user name is refused.
    /// </summary>
    [Serializable]
    public class MailServerCredentials : Credentials
    {
        internal MailServerCredentials(TalviVel.Shared.AgentAPI.SOAP.Credentials credentials)
            : base(credentials ?? new TalviVel.Shared.AgentAPI.SOAP.Credentials { Method = CredentialMethod.PASSWORD, Consumer = CredentialConsumer.NotApplicable })
        {
        }

        internal MailServerCredentials(MailServerCredentials other)
            : base(other.ToSoapObject())
        {
            this.passwordChanged = other.passwordChanged;
        }

        public void Validate()
        {
            if (string.IsNullOrEmpty(this.username) && !string.IsNullOrEmpty(this.password))
            {
                throw new MailServerCredentialsBusinessException(MailServerCredentialsBusinessException.ReasonType.UsernameRequired);
            }
        }
    }
}
