/*
 * Models an environment registered with an agent, either a single machine or a cluster, as flagged
 * by IsCluster. It converts between that model and two SOAP shapes: the full SOAP Environment, and
 * the SOAP Node, which carries only an id and a host name.
 */
namespace TalviVel.UI.Shared.Business.Agents.DistributedAgents
{
    using System;
    using TalviVel.Shared.AgentAPI.SOAP;

    [Serializable]
    public class Environment : BusinessObject
    {
        private TalviVel.Shared.AgentAPI.SOAP.Environment soapObject;

        public Guid Id { get; private set; }

        public Guid AgentId { get; private set; }

        public string FullDnsName { get; private set; }

        public string Name { get; private set; }

        public bool IsCluster { get; private set; }

        public short OsMajorVersion { get; set; }

        public short OsMinorVersion { get; set; }

        public string OsType { get; set; }

        public string OsVersion { get; set; }

        public Environment()
        {
        }

        public Environment(Guid id, Guid agentId, string name, bool isCluster)
        {
            this.Id = id;
            this.AgentId = agentId;
            this.Name = name;
            this.IsCluster = isCluster;
        }

        /// <summary>
        /// Parses id and agentId with new Guid, which throws for null or malformed strings. All
        /// other fields, including the OS details, are copied as given.
        /// </summary>
        public Environment(TalviVel.Shared.AgentAPI.SOAP.Environment environment)
        {
            if (environment == null)
            {
                throw new ArgumentNullException("environment");
            }

            this.soapObject = environment;
            this.Id = new Guid(environment.id);
            this.AgentId = new Guid(environment.agentId);
            this.Name = environment.name;
            this.FullDnsName = environment.fqdn;
            this.IsCluster = environment.isCluster;
            this.OsMajorVersion = environment.osMajorVersion;
            this.OsMinorVersion = environment.osMinorVersion;
            this.OsType = environment.osType;
            this.OsVersion = environment.osVersion;
        }

        /// <summary>
        /// Fills only Id from nodeId and Name from dnsHostName; the remaining properties keep their
        /// defaults.
        /// </summary>
        public Environment(TalviVel.Shared.AgentAPI.SOAP.Node node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            this.Id = new Guid(node.nodeId);
            this.Name = node.dnsHostName;
        }

        /// <summary>
        /// Reverses the Node constructor: Id becomes nodeId in hyphenated Guid form, and Name
        /// becomes dnsHostName. A node therefore round-trips apart from Guid formatting; for
        /// example, an upper-case id comes back lower-case.
        /// </summary>
        internal TalviVel.Shared.AgentAPI.SOAP.Node ToSoapObject()
        {
            return new TalviVel.Shared.AgentAPI.SOAP.Node
            {
                nodeId = this.Id.ToString(),
                dnsHostName = this.Name
            };
        }

        /// <summary>
        /// Writes every property, including the OS fields. An object built by the SOAP Environment
        /// constructor therefore converts back with the same values, with ids in Guid string form.
        /// </summary>
        internal TalviVel.Shared.AgentAPI.SOAP.Environment ToSoapEnvironmentObject()
        {
            return new TalviVel.Shared.AgentAPI.SOAP.Environment
            {
                agentId = this.AgentId.ToString(),
                id = this.Id.ToString(),
                name = this.Name,
                fqdn = this.FullDnsName,
                isCluster = this.IsCluster,
                osMajorVersion = this.OsMajorVersion,
                osMinorVersion = this.OsMinorVersion,
                osType = this.OsType,
                osVersion = this.OsVersion
            };
        }
    }
}
