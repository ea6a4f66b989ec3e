/*
 * Models a vSphere virtual machine backup job. The constructors take backup verification and VM
 * application awareness from agent features. LoadAppAwareSettings maps the first source's vCenter
 * settings into a VMAppAwareSettings object, and ToSoapObject writes it back to the first source
 * after copying the include and exclude lists into every source. Verification is serialized only
 * when the agent supports it. Mount support needs random restore from both the agent and the
 * vault, while MountCapabilityStatus looks at the agent alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Browsing.Vsphere.Catalog;
using TalviVel.UI.Shared.Business.Jobs.AppAware;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;
using Constants = TalviVel.Shared.Constants;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;

namespace TalviVel.UI.Shared.Business.Jobs
{
	[Serializable]
	public class VSphereJob : AbstractJob, IVSphereJob
	{
		public bool EnableBackupVerification { get; set; }

		internal VSphereJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent) : base(jobConfig, agentConfiguration, agent)
		{
		    // When the agent lacks verification support, the stored flag is ignored and the
		    // property stays false.
		    if (agent.AgentFeatures.SupportsVmBackupVerification)
		    {
		        EnableBackupVerification = jobConfig.verifyBackupEnabled;
		    }
		}

        internal VSphereJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference) : base(agentConfiguration, agent, vaultReference)
        {
            // New jobs default application awareness to whatever the agent can do.
            EnableVMApplicationAwareness = agent.AgentFeatures.SupportsVmwareAppAwareBackup;
        }

        protected override void LoadAppAwareSettings(JobConfig jobConfig)
		{
			if (jobConfig.sources != null && jobConfig.sources.Length > 0)
			{
				// Only the first source carries vCenter settings, which matches ToSoapObject
				// writing them to sources[0].
				var vCenterVMsAppAwareSettings = jobConfig.sources[0].VCenterVMsAppAwareSettings;
				if (vCenterVMsAppAwareSettings != null)
				{
					appAwareSettings = new VMAppAwareSettings
						{
							UserName = vCenterVMsAppAwareSettings.genericusername,
							Password = vCenterVMsAppAwareSettings.genericpassword,
							LogTruncationMode = LogTruncationModeExtensions.FromVSphereString(vCenterVMsAppAwareSettings.vsssyncoption)
						};

					if (vCenterVMsAppAwareSettings.vmsettings != null)
					{
						// Clearing first ensures the list holds exactly the loaded per-VM entries,
						// each keyed by the source id.
						appAwareSettings.IndividualVMsAppAwareSettings.Clear();
						appAwareSettings.IndividualVMsAppAwareSettings.AddRange(vCenterVMsAppAwareSettings.vmsettings.Select(s =>
								new IndividualVMAppAwareSettings
									{
										Id = s.id,
										UserName = s.username,
										Password = s.password
									}));
					}
				}
			}

		}



		internal VSphereJob(IAgentInternal agent) : base(agent)
		{
		}

        public override IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, PropertyBag propertyBag = null)
        {
            return new VsphereCatalogBrowseTree(agent, jobReference, safesetIds, VSphereRestoreMode.VirtualMachines);
        }


		public IBrowseTree GetVSphereCatalogBrowseTree(IEnumerable<uint> safesetIds, VSphereRestoreMode restoreMode)
		{
			return new VsphereCatalogBrowseTree(agent, jobReference, safesetIds, restoreMode);
		}

	    public IBrowseTree GetVSphereCatalogBrowseTree(uint safesetId, VSphereRestoreMode restoreMode)
	    {
	        return new VsphereCatalogBrowseTree(agent, jobReference, new List<uint>() { safesetId }, restoreMode);
	    }

		public override BackupOptions GetDefaultBackupOptions()
		{
		    return new VsphereBackupOptions(base.ToSoapObject().processing, agent.GetFileSystemSeparator());
		}

		public override AbstractRestoreOptions GetDefaultRestoreOptions()
		{
			// The cast assumes the base returns the VSphereRestoreOptions instance it was given.
			var restoreOptions = base.GetDefaultRestoreOptions(new VSphereRestoreOptions()) as VSphereRestoreOptions;
			restoreOptions.PowerOnVMAfterRestore = false;
			return restoreOptions;
		}

		internal override JobConfig ToSoapObject()
		{
			var jobConfig = base.ToSoapObject();
			jobConfig.Type = Constants.JobTypeName.VSphere;

			if (jobConfig.sources == null)
			{
				jobConfig.sources = new List<JobSource>
				{
					new JobSource(Constants.DataSourceType.VSphere)
				}.ToArray();
			}

			foreach (var jobSource in jobConfig.sources)
			{
				jobSource.include = includeItemCollection.ToSoapObject();
				jobSource.exclude = excludeItemCollection.ToSoapObject();
			}

			// A missing AppAwareSettings still yields an empty settings object, so sources[0]
			// always receives one.
			var soapConfig = AppAwareSettings == null ? new vCenterVMsAppAwareSettings() : AppAwareSettings.ToSoapVCenterObject();

			// With application awareness off, the VSS sync option is forced to none whatever the
			// loaded truncation mode was.
			if (!jobConfig.ApplicationAwareness)
			{
				soapConfig.vsssyncoption = Constants.vCenterVSSSyncType.VSS_SYNC_NONE.ToString();
			}

			jobConfig.sources[0].VCenterVMsAppAwareSettings = soapConfig;
					
			
			jobConfig.processing.quickFileScan = false;
            // The Specified companion follows the XmlSerializer pattern. When it is false, the
            // verification field is left out of the SOAP message.
            if (agent.AgentFeatures.SupportsVmBackupVerification)
		    {
                jobConfig.verifyBackupEnabled = EnableBackupVerification;
		        jobConfig.verifyBackupEnabledSpecified = true;
		    }
		    else
		    {
                jobConfig.verifyBackupEnabled = false;
		        jobConfig.verifyBackupEnabledSpecified = false;
		    }
			return jobConfig;
		}

		public override bool SupportMount
		{
			get
			{
				return (AgentSupportMount() && GetVaultFeatures().SupportRandomRestore);
			}
		}

		private bool AgentSupportMount()
		{
			return agent.AgentFeatures.SupportsRandomRestore;
		}

		public bool SupportSingleVMMount()
		{
		    // This cast requires the agent to be a VsphereAgent. Any other agent type throws
		    // InvalidCastException.
		    return ((VsphereAgent)agent).SupportSingleVMMount();
		}

		public override MountCapabilityStatus MountCapabilityStatus
		{
			get
			{
				// Only the agent capability is consulted here. Unlike SupportMount, the vault is
				// not checked.
				if (AgentSupportMount())
				{
					return MountCapabilityStatus.Available;
				}
				else
				{
					return MountCapabilityStatus.Undefined;
				}
			}
		}
	}
}
