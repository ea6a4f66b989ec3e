/*
 * Models a Hyper-V node with its id, DNS host name, operating system name, status and a list of
 * IPv4 addresses, and converts it from and to the SOAP node. Addresses enter only through
 * AddIPv4NetworkAddress, which rejects null, invalid and duplicate entries, so both constructors
 * inherit those checks. ToSoapObject rebuilds the SOAP node from the current fields, starting from
 * the stored SOAP object when one exists.
 */
namespace TalviVel.UI.Shared.Business.Agents.HyperV
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using TalviVel.UI.Shared.Business.Agents.DistributedAgents;
    using TalviVel.UI.Shared.Business.Common;
    using TalviVel.UI.Shared.Utility;

    [Serializable]
    public class Node : BusinessObject
    {
        /// <summary>
        /// Set only by the SOAP constructor; ToSoapObject uses it as the base of its result.
        /// </summary>
        private TalviVel.Shared.AgentAPI.SOAP.Node soapObject;
        private string nodeId;
        private string dnsHostName;
        private string osName;
        private NodeStatus status;
        /// <summary>
        /// Starts empty and changes only through ClearNetworkAddresses, AddIPv4NetworkAddress and
        /// RemoveNetworkAddress.
        /// </summary>
        private List<HostAddress> iPv4NetworkAddressCollection = new List<HostAddress>();

        #region Constructors

        public Node()
        {
        }

        /// <summary>
        /// Each address string becomes a HostAddress and goes through AddIPv4NetworkAddress. An
        /// invalid or repeated address therefore throws DistributedAgentBusinessException and
        /// construction fails. The array must not be null, because foreach over null throws.
        /// </summary>
        public Node(string nodeId, string dnsHostName, string[] ipV4NetworkAddresses, string osName, NodeStatus status)
        {
            this.nodeId = nodeId;
            this.dnsHostName = dnsHostName;

            this.ClearNetworkAddresses();
            foreach (string networkAddress in ipV4NetworkAddresses)
            {
                this.AddIPv4NetworkAddress(new HostAddress(networkAddress));
            }

            this.osName = osName;
            this.status = status;
        }

        internal Node(TalviVel.Shared.AgentAPI.SOAP.Node node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            this.soapObject = node;
            this.nodeId = node.nodeId;
            this.dnsHostName = node.dnsHostName;

            // A null address array leaves the list empty instead of failing.
            if (node.ipV4Addresses != null)
            {
                this.ClearNetworkAddresses();
                foreach (string networkAddress in node.ipV4Addresses)
                {
                    this.AddIPv4NetworkAddress(new HostAddress(networkAddress));
                }
            }

            this.osName = node.osName;
            this.status = new NodeStatus(node.Status);
        }

        /// <summary>
        /// Needs nodeId and status to be set, since both are dereferenced; a Node from the
        /// parameterless constructor has neither. Fields this class does not track come from
        /// Cloner.Clone of the stored SOAP node, or stay at their defaults on a new node. The
        /// status text in OriginalValue is parsed back into the shared enum with EnumParser.
        /// </summary>
        internal TalviVel.Shared.AgentAPI.SOAP.Node ToSoapObject()
        {
            TalviVel.Shared.AgentAPI.SOAP.Node soapNode;
            if (soapObject != null)
            {
                soapNode = TalviVel.Shared.Cloner.Clone(soapObject);
            }
            else
            {
                soapNode = new TalviVel.Shared.AgentAPI.SOAP.Node();
            }

            soapNode.nodeId = this.nodeId.ToString();
            soapNode.dnsHostName = this.dnsHostName;

            List<string> ipV4Addresses = new List<string>();
            foreach (HostAddress networkAddress in this.iPv4NetworkAddressCollection)
            {
                ipV4Addresses.Add(networkAddress.ToString());
            }

            soapNode.ipV4Addresses = ipV4Addresses.ToArray();
            soapNode.osName = this.osName;
            soapNode.Status = EnumParser.Parse<TalviVel.Shared.Constants.NodeStatus>(this.Status.OriginalValue);
            return soapNode;
        }

        #endregion

        #region Public Properties

        public string NodeId
        {
            get
            {
                return this.nodeId;
            }
        }

        public string DnsHostName
        {
            get
            {
                return this.dnsHostName;
            }
        }

        /// <summary>
        /// Each call wraps the live list in a new read-only view, so later Add or Remove calls show
        /// through any earlier view.
        /// </summary>
        public ReadOnlyCollection<HostAddress> IPv4NetworkAddressCollection
        {
            get
            {
                return new ReadOnlyCollection<HostAddress>(this.iPv4NetworkAddressCollection);
            }
        }

        public string OperatingSystemName
        {
            get
            {
                return this.osName;
            }
        }

        public NodeStatus Status
        {
            get
            {
                return this.status;
            }
        }

        #endregion

        #region Public Methods

        public void ClearNetworkAddresses()
        {
            this.iPv4NetworkAddressCollection.Clear();
        }

        public void AddIPv4NetworkAddress(HostAddress networkAddress)
        {
            if (networkAddress == null)
            {
                throw new ArgumentNullException();
            }

            if (!networkAddress.IsValid)
            {
                throw new DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType.InvalidNetworkAddress);
            }

            // Contains uses HostAddress equality, so the duplicate check is only as strict as that
            // type's Equals.
            if (this.IPv4NetworkAddressCollection.Contains(networkAddress))
            {
                throw new DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType.NetworkAddressExists);
            }

            this.iPv4NetworkAddressCollection.Add(networkAddress);
        }

        /// <summary>
        /// Returns false when the address is not present; no validity check is made.
        /// </summary>
        public bool RemoveNetworkAddress(HostAddress networkAddress)
        {
            return this.iPv4NetworkAddressCollection.Remove(networkAddress);
        }

        #endregion
    }
}
