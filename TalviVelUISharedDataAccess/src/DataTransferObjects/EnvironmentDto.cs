/*
 * Describes one agent environment, meaning its name, cluster flag and operating system details,
 * and maps it to the agent SOAP Environment object.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class EnvironmentDto
    {
        public Guid EnvironmentId { get; set; }

        public string AgentId { get; set; }

        public string Name { get; set; }

        public string FQDN { get; set; }

        public bool IsCluster { get; set; }

        public short OsMajorVersion { get; set; }

        public short OsMinorVersion { get; set; }

        public string OsType { get; set; }

        public string OsVersion { get; set; }

        public TalviVel.Shared.AgentAPI.SOAP.Environment ToSoapObject()
        {
            // The Guid id is sent in its default string form. FQDN is not copied into the SOAP
            // object.
            return new TalviVel.Shared.AgentAPI.SOAP.Environment
            {
                id = EnvironmentId.ToString(),
                agentId = AgentId,
                name = Name,
                isCluster = IsCluster,
                osMajorVersion = OsMajorVersion,
                osMinorVersion = OsMinorVersion,
                osType = OsType,
                osVersion = OsVersion
            };
        }
    }
}
