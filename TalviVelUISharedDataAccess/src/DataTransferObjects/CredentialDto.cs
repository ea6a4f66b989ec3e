/*
 * Carries one stored credential record and converts it to the agent SOAP Credentials object.
 * ToCredentialSoapObject parses the consumer and method strings into enum values, with INVALID
 * passed as the fallback, and copies profile, user name and domain as they are.
 */
using System;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using TalviVel.Shared.AgentAPI.SOAP;

    using Cred = TalviVel.Shared.AgentAPI.SOAP.Credentials;

    public class CredentialDto
    {
        public int CredentialsId;

        public string CredentialConsumer;

        public string CredentialMethod;

        public string Profile;

        public string UserName;

        public string Domain;

        public DateTime LastUpdatedOn;

        public Cred ToCredentialSoapObject()
        {
            var credentials = new Cred
                {
                    Consumer = EnumParser.Parse(this.CredentialConsumer, TalviVel.Shared.Constants.CredentialConsumer.INVALID)
                };
                // Each string twin is taken from the parsed enum, not from the stored text, so it
                // always matches the typed property. CredentialsId and LastUpdatedOn are not sent.
                credentials.consumer = credentials.Consumer.ToString();
                credentials.Method = EnumParser.Parse(this.CredentialMethod, TalviVel.Shared.Constants.CredentialMethod.INVALID);
                credentials.method = credentials.Method.ToString();
                credentials.profile = this.Profile;
                credentials.username = this.UserName;
                credentials.domain = this.Domain;
            return credentials;
        }
    }
}
