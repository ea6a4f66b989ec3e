/*
 * Reads an agent configuration's plugin list, records whether verify backup was explicitly set,
 * and builds VSphere options from the VMware VM entry; HasPlugin answers from the raw list.
 */
using System;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared;
using Constants = TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
	[Serializable]
	public class Plugins : BusinessObject
	{
        private VSpherePluginOptions vSpherePluginOptions;
        private PluginSettings[] soapObject;
        private readonly bool? verifyBackupEnabled;

        public Plugins()
		{
		}

		internal Plugins(TalviVel.Shared.AgentAPI.SOAP.AgentConfiguration agentConfiguration, IAgentInternal agent)
		{
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

			soapObject = agentConfiguration.plugins;
			// The value stays null when the Specified flag is false, so an unsent value is not
			// mistaken for false, and it must be set before InitializePluginOptions passes it on.
			if (agentConfiguration.verifyBackupEnabledSpecified)
			{
				verifyBackupEnabled = agentConfiguration.verifyBackupEnabled;
			}

			InitializePluginOptions(agent);
		}

        public bool HasPlugin(Constants.DataSourceType jobType)
        {
            return soapObject != null && soapObject.Any(settings => settings.Id == jobType);
        }

		private void InitializePluginOptions(IAgentInternal agent)
		{
			if (soapObject != null)
			{
				// Only VMwareVM entries are wrapped; if several appear the last one wins, and with
				// none VSphereOptions stays null.
				foreach (var pluginSettings in soapObject)
				{
					if (pluginSettings.Id == TalviVel.Shared.Constants.DataSourceType.VMwareVM)
					{
						vSpherePluginOptions = new VSpherePluginOptions(pluginSettings, agent, verifyBackupEnabled);
					}
				}
			}
		}

		public virtual VSpherePluginOptions VSphereOptions
		{
			get { return vSpherePluginOptions; }
		}
	}
}
