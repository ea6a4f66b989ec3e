/*
 * Represents a Hyper-V backup plan that backs up through a VSS_HYPER_V source and can carry VM
 * application-aware settings. Each constructor sets the job type, and a new plan takes its
 * application awareness from the agent's features. ToSoapObject writes the include items, a Vault
 * destination and the app-aware settings onto the config. LoadAppAwareSettings rebuilds those
 * settings from the first source when a config is loaded.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Jobs.AppAware;
using TalviVel.UI.Shared.Business.Jobs.Backup;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using System.Linq;
using CoordinatorConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.CoordinatorConfiguration;
using DataSourceType = TalviVel.Shared.Constants.DataSourceType;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// HyperV job class.
    /// </summary>
    [Serializable]
    public class HyperVJob : AbstractBackupPlan
    {
        internal HyperVJob(JobConfig jobConfig, CoordinatorConfiguration coordinatorConfiguration, IAgentInternal agent)
            : base(jobConfig, coordinatorConfiguration, agent)
        {
            this.JobType = JobType.HyperV;
        }

        internal HyperVJob(CoordinatorConfiguration coordinatorConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : base(coordinatorConfiguration, agent, vaultReference)
        {
            this.JobType = JobType.HyperV;

            // New plans enable application awareness only when the agent reports support for
            // Hyper-V app-aware backups.
            this.EnableVMApplicationAwareness = agent.AgentFeatures.SupportsHyperVAppAwareBackup;

            if (agent.AgentFeatures.SupportsHyperVAppAwareBackup)
            {
                // Supported agents start with log truncation selected; otherwise the plan has no
                // app-aware settings at all.
                this.AppAwareSettings = new VMAppAwareSettings
                {
                    LogTruncationMode = LogTruncationMode.LogTruncation
                };
            }
            else
            {
                this.AppAwareSettings = null;
            }
        }

        /// <summary>
        /// Builds a plan from the agent alone; only the job type is set here.
        /// </summary>
        internal HyperVJob(IAgentInternal agent)
            : base(agent)
        {
            this.JobType = JobType.HyperV;
        }

        internal override JobConfig ToSoapObject()
        {
            JobConfig jobConfig = base.ToSoapObject();

            jobConfig.Type = JobTypeName.Hyperv;

            // With no sources, one VSS_HYPER_V source is created.
            if (jobConfig.sources == null)
            {
                var jobSources = new List<JobSource>();

                jobSources.Add(new JobSource(DataSourceType.VSS_HYPER_V));

                jobConfig.sources = jobSources.ToArray();
            }

            // Only includes are written; no exclude list is set on the sources here.
            foreach (JobSource jobSource in jobConfig.sources)
            {
                jobSource.include = includeItemCollection.ToSoapObject();
            }

            jobConfig.processing.destination = "Vault";

            // Null when AppAwareSettings is null, which leaves the first source's settings null.
            HyperVAppAwareSettings hypervAppAwareSettings = AppAwareSettings?.ToSoapHyperVObject();

            // When the config has application awareness off, the settings are still sent but cut
            // down to the default sync option with no credentials or per-VM entries.
            if (!jobConfig.ApplicationAwareness && hypervAppAwareSettings != null)
            {
                hypervAppAwareSettings.vsssyncoption = default(HyperVVSSSyncType).ToString();
                hypervAppAwareSettings.genericpassword = null;
                hypervAppAwareSettings.genericusername = null;
                hypervAppAwareSettings.vmsettings = null;
            }

            // Settings go on the first source only, so the sources array must hold at least one
            // entry.
            jobConfig.sources[0].HyperVAppAwareSettings = hypervAppAwareSettings;

            return jobConfig;
        }

        /// <inheritdoc />
        public override BackupOptions GetDefaultBackupOptions()
        {
            var jobConfig = base.ToSoapObject();

            // The processing section comes from the base config, with deferAfter replaced by
            // defaultDeferAfter.
            jobConfig.processing.deferAfter = defaultDeferAfter;

            return new HyperVBackupOptions(jobConfig.processing, agent.GetFileSystemSeparator());
        }

        /// <inheritdoc />
        protected override void LoadAppAwareSettings(JobConfig jobConfig)
        {
            // Reads only the first source; with no sources, or no settings on that source, the
            // current app-aware settings are left as they are.
            if (jobConfig.sources != null && jobConfig.sources.Length > 0)
            {
                HyperVAppAwareSettings hypervAppAwareSettings = jobConfig.sources[0].HyperVAppAwareSettings;
                if (hypervAppAwareSettings != null)
                {
                    // The new settings hold the generic credentials and the log truncation mode
                    // parsed from the sync option string.
                    this.appAwareSettings = new VMAppAwareSettings
                    {
                        LogTruncationMode = LogTruncationModeExtensions.FromHyperVString(hypervAppAwareSettings.vsssyncoption),
                        Password = hypervAppAwareSettings.genericpassword,
                        UserName = hypervAppAwareSettings.genericusername
                    };

                    this.appAwareSettings.IndividualVMsAppAwareSettings.Clear();

                    // Each per-VM entry keeps its id and credentials; a null vmsettings array
                    // leaves the list empty after the Clear.
                    if (hypervAppAwareSettings.vmsettings != null)
                    {
                        this.appAwareSettings.IndividualVMsAppAwareSettings.AddRange(
                            from vm in hypervAppAwareSettings.vmsettings
                            select new IndividualVMAppAwareSettings
                            {
                                Id = vm.id,
                                Password = vm.password,
                                UserName = vm.username
                            }
                        );
                    }
                }
            }
        }
    }
}
