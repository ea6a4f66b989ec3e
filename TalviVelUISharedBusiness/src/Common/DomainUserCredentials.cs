using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Common
{
    /// <summary>
    /// Credentials of a user in a domain, authenticated by password.
    /// </summary>
    [Serializable]
    public class DomainUserCredentials : Credentials
    {
        public DomainUserCredentials(string username, string password, string domain)
        {
            this.Username = username;
            this.Password = password;
            this.Domain = domain;
            this.method = CredentialMethod.PASSWORD;
        }

        internal DomainUserCredentials(TalviVel.Shared.AgentAPI.SOAP.Credentials credentials)
            : base(credentials)
        {
        }
    }
}
