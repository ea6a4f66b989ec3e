/*
 * Holds one virtual server's name, FQDN, address, status, location and allowed locations, built
 * either from a SOAP VirtualServerInfo or from plain strings. After construction only Location can
 * be set from outside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Agents.Cluster
{
    [Serializable]
    public class VirtualServer : BusinessObject
    {
        public string SystemName { get; private set; }
        public string FullyQualifiedDomainName { get; private set; }
        public string IPAddress { get; private set; }
        public VirtualServerStatus Status { get; private set; }
        public string Location { get; set; }
        public List<string> LocationChoices { get; private set; }

        public VirtualServer() { }

        public VirtualServer(VirtualServerInfo soapVirtualServer)
        {
            if (soapVirtualServer == null) throw new ArgumentNullException(nameof(soapVirtualServer));

            this.SystemName = soapVirtualServer.systemName;
            this.FullyQualifiedDomainName = soapVirtualServer.fqdn;
            this.IPAddress = soapVirtualServer.ipAddress;
            // The parse ignores case. It throws if the status string is null or names no
            // VirtualServerStatus member.
            this.Status = (VirtualServerStatus)Enum.Parse(typeof(VirtualServerStatus), soapVirtualServer.status, true);
            this.Location = soapVirtualServer.location;

            // With no choices from SOAP, the list is seeded with the current location, so it holds
            // at least that one entry.
            if (soapVirtualServer.locationChoices == null)
            {
                this.LocationChoices = new List<string>();
                this.LocationChoices.Add(this.Location);
            }
            else
            {
                // Copies into a new list, so edits to LocationChoices leave the SOAP array as it
                // was.
                this.LocationChoices = new List<string>(soapVirtualServer.locationChoices.ToList());
            }
        }

        /// <summary>
        /// Status is not set here and keeps the enum's default value.
        /// </summary>
        public VirtualServer(string systemName, string fqdn, string ipaddress, string location)
        {
            this.SystemName = systemName;
            this.FullyQualifiedDomainName = fqdn;
            this.IPAddress = ipaddress;
            this.Location = location;
            this.LocationChoices = new List<string> { location };
        }
    }
   
}
