/*
 * Wraps a coordinator agent's SOAP configuration as an editable business object and writes edits
 * back to it. The internal constructor copies description, name, signature, throttling,
 * notification, retentions and node credentials into wrapper objects. ToSoapObject clones the
 * stored SOAP object and overwrites those same fields, so any SOAP field not mapped here passes
 * through unchanged. Save validates, sends this object through the agent, and copies retention
 * policy ids from the agent's returned configuration back by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Agents.DistributedAgents;
using TalviVel.Utility;

namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    [Serializable]
    public class CoordinatorConfiguration : AbstractConfiguration
    {
        /// <summary>
        /// The received SOAP configuration, kept as the template that ToSoapObject clones; only the
        /// internal constructor sets it, and the same holds for the agent.
        /// </summary>
        private readonly TalviVel.Shared.AgentAPI.SOAP.CoordinatorConfiguration soapObject;
        private readonly IDistributedAgentInternal agent;

        public sealed override BandwidthThrottlingOptions BandwidthThrottling { get; protected set; }

        public sealed override NotificationOptions Notification { get; protected set; }

        public sealed override RetentionList Retentions { get; set; }

        public string AgentDescription { get; set; }

        /// <summary>
        /// Builds empty option objects so a new configuration can be edited; soapObject and agent
        /// stay null here, while Save and ToSoapObject need the ones only the internal constructor
        /// supplies.
        /// </summary>
        public CoordinatorConfiguration()
        {
            BandwidthThrottling = new BandwidthThrottlingOptions();
            Notification = new NotificationOptions();
            Retentions = new RetentionList();
            EnvironmentCredentials = new List<EnvironmentCredentials>();
        }

        internal CoordinatorConfiguration(TalviVel.Shared.AgentAPI.SOAP.CoordinatorConfiguration coordinatorConfiguration, IDistributedAgentInternal agentCoordinator)
        {
        	soapObject = coordinatorConfiguration ?? throw new ArgumentNullException("coordinatorConfiguration");
            agent = agentCoordinator ?? throw new ArgumentNullException("agentCoordinator");

            AgentDescription = coordinatorConfiguration.AgentDescription;
            AgentName = coordinatorConfiguration.AgentName;
            BandwidthThrottling = new BandwidthThrottlingOptions(coordinatorConfiguration.bandwidthThrottling);
            Notification = new NotificationOptions(coordinatorConfiguration.notification, agentCoordinator);
            Retentions = new RetentionList(coordinatorConfiguration.retentions);
            Signature = coordinatorConfiguration.signature;

            // A missing nodeCredentials array yields an empty list, so EnvironmentCredentials is
            // not null after either constructor.
            if (soapObject.nodeCredentials != null)
            {
                EnvironmentCredentials = new List<EnvironmentCredentials>(soapObject.nodeCredentials
                                                                                    .Select(nc => new EnvironmentCredentials(nc)));
            }
            else
            {
                EnvironmentCredentials = new List<EnvironmentCredentials>();
            }
        }

        /// <summary>
        /// Its private getter is read only by ToSoapObject, which returns the value in the SOAP
        /// signature field.
        /// </summary>
        internal string Signature { private get; set; }

        public virtual List<EnvironmentCredentials> EnvironmentCredentials { get; private set; }

        public override void Save(out AlertStatus agentResponse)
        {
            ValidateConfiguration();

            // The agent returns the configuration as it stored it, and its retentions carry the
            // policy ids the agent holds, which are merged below.
            var agentConfig = agent.SaveCoordinatorConfiguration(this, out agentResponse);

            UpdateFromReturnedConfig(agentConfig);
        }

        /// <summary>
        /// Matches each returned retention to the local one with the same Name and copies its
        /// PolicyId; for example a returned "Daily" with PolicyId 7 sets the local "Daily" entry's
        /// PolicyId to 7. Single throws InvalidOperationException when no local retention, or more
        /// than one, has that name, and other retention fields keep their edited values.
        /// </summary>
        private void UpdateFromReturnedConfig(CoordinatorConfiguration returnedConfig)
        {
            foreach (Retention retention in returnedConfig.Retentions)
            {
                Retentions.Single(r => r.Name == retention.Name).PolicyId = retention.PolicyId;
            }
        }

        internal new TalviVel.Shared.AgentAPI.SOAP.CoordinatorConfiguration ToSoapObject()
        {
            // Cloning leaves the received object unchanged, so repeated calls start from the same
            // baseline.
            var coordinatorConfiguration = TalviVel.Shared.Cloner.Clone(soapObject);

            coordinatorConfiguration.AgentDescription = AgentDescription;
            coordinatorConfiguration.AgentName = AgentName;
            coordinatorConfiguration.signature = Signature;
            coordinatorConfiguration.bandwidthThrottling = BandwidthThrottling.ToSoapObject();
            coordinatorConfiguration.notification = Notification.ToSoapObject();
            coordinatorConfiguration.retentions = Retentions.ToSoapObject();
            coordinatorConfiguration.nodeCredentials = EnvironmentCredentials.ToSoapObject();

            return coordinatorConfiguration;
        }
    }
}
