/*
 * Converts a list of environment credentials into the SOAP NodeCredentials array that the agent
 * API takes.
 */
namespace TalviVel.UI.Shared.Business.Agents.DistributedAgents
{
    using System.Collections.Generic;
    using TalviVel.Shared.AgentAPI.SOAP;

    public static class NodeListExtentionMethods
    {
        /// <summary>
        /// Keeps the list's order and length, so an empty list gives an empty array. Each entry
        /// goes through EnvironmentCredentials.ToSoapObject.
        /// </summary>
        public static NodeCredentials[] ToSoapObject(this List<EnvironmentCredentials> nodeCredentialsList)
        {
            NodeCredentials[] soapNodeCredentials = new NodeCredentials[nodeCredentialsList.Count];

            for (int i = 0; i < nodeCredentialsList.Count; i++)
            {
                soapNodeCredentials[i] = nodeCredentialsList[i].ToSoapObject();
            }

            return soapNodeCredentials;
        }
    }
}
