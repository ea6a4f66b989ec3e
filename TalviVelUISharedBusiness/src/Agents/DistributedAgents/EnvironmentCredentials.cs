/*
 * Pairs network share credentials with an environment. It converts the pair either to SOAP node
 * credentials or to an environment registration.
 */
namespace TalviVel.UI.Shared.Business.Agents.DistributedAgents
{
    using System;
    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.UI.Shared.Business.Common;

    [Serializable]
    public class EnvironmentCredentials
    {
        public NetworkShareCredentials Credentials { get; set; }

        public Environment Environment { get; set; }

        /// <summary>
        /// The environment is built from the SOAP node, so only its Id and Name are filled.
        /// </summary>
        public EnvironmentCredentials(TalviVel.Shared.AgentAPI.SOAP.NodeCredentials soapCredential)
        {
            this.Credentials = new NetworkShareCredentials(soapCredential.credentials);
            this.Environment = new Environment(soapCredential.node);
        }

        public EnvironmentCredentials()
        {
        }

        public NodeCredentials ToSoapObject()
        {
            return new NodeCredentials
            {
                credentials = this.Credentials.ToSoapObject(),
                node = this.Environment.ToSoapObject()
            };
        }

        /// <summary>
        /// The registration name comes from FullDnsName, not Name. FullDnsName is filled only by
        /// the SOAP Environment constructor.
        /// </summary>
        internal EnvironmentRegistration ToEnvironmentRegistrationSoapObject()
        {
            return new EnvironmentRegistration
            {
                id = this.Environment.Id.ToString(),
                name = this.Environment.FullDnsName,
                credentials = this.Credentials.ToSoapObject()
            };
        }
    }
}
