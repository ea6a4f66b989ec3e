/*
 * Holds an environment's name, id and credentials for one agent, and converts them into the agent
 * API's NodeCredentials SOAP object. The name becomes the node's DNS host name, and the
 * environment Guid becomes the node id string. The credentials are converted by their own method.
 */
using System;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class EnvironmentCredentialsDto
    {
        public int AgentSurrogateId { get; set; }
        public string Name { get; set; }
        public Guid EnvironmentId { get; set; }
        public CredentialDto Credentials { get; set; }

        /// <summary>
        /// EnvironmentId.ToString() uses the default hyphenated "D" Guid format. AgentSurrogateId
        /// is not carried into the SOAP object.
        /// </summary>
        public NodeCredentials ToSoapObject()
        {
            return new NodeCredentials
            {
                node = new Node
                {
                    dnsHostName = Name,
                    nodeId = EnvironmentId.ToString()
                },
                credentials = Credentials.ToCredentialSoapObject()
            };
        }
    }
}
