/*
 * Backup plan for VDA data that fixes its job type in every constructor. When converted to a SOAP
 * JobConfig, it is marked DA_MODE_ALL_VSS, gets a single VDA source when it has none, has the
 * plan's include list set on every source, and sends processing to "Vault". Its default backup
 * options are built from the base configuration with the shared deferAfter default and the agent's
 * path separator.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Jobs.Backup;
using System.Collections.Generic;
using CoordinatorConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.CoordinatorConfiguration;

namespace TalviVel.UI.Shared.Business.Jobs
{
    internal class VDAJob : AbstractBackupPlan
    {
        internal VDAJob(JobConfig jobConfig, CoordinatorConfiguration coordinatorConfiguration, IAgentInternal agent)
            : base(jobConfig, coordinatorConfiguration, agent)
        {
            JobType = Jobs.JobType.VDA;
        }

        internal VDAJob(CoordinatorConfiguration coordinatorConfiguration, IAgentInternal agent, Vaults.VaultReference vaultReference)
            : base(coordinatorConfiguration, agent, vaultReference)
        {
            JobType = Jobs.JobType.VDA;
        }

        internal VDAJob(IAgentInternal agent)
            : base(agent)
        {
            JobType = Jobs.JobType.VDA;
        }

        /// <summary>
        /// The type, source and destination values set here override whatever the base conversion
        /// produced.
        /// </summary>
        internal override JobConfig ToSoapObject()
        {
            JobConfig jobConfig = base.ToSoapObject();
            jobConfig.Type = JobTypeName.DA_MODE_ALL_VSS;

            // Only a missing array is filled in; an existing source list, even an empty one, is
            // kept, and then no source gets the include list.
            if (jobConfig.sources == null)
            {
                List<JobSource> jobSources = new List<JobSource>();
                jobSources.Add(new JobSource(DataSourceType.VDA));
                jobConfig.sources = jobSources.ToArray();
            }

            foreach (JobSource source in jobConfig.sources)
            {
                // Every source gets a separate conversion of the same include collection.
                source.include = this.includeItemCollection.ToSoapObject();
            }

            jobConfig.processing.destination = "Vault";
            return jobConfig;
        }

        /// <summary>
        /// Works from the base conversion, so the VDA type and sources set in ToSoapObject do not
        /// appear here. Only the processing part is used, with deferAfter set to defaultDeferAfter
        /// (480).
        /// </summary>
        public override BackupOptions GetDefaultBackupOptions()
        {
            // base settings
            JobConfig jobConfig = base.ToSoapObject();

            // quick access to processing options
            jobConfig.processing.deferAfter = this.defaultDeferAfter;

            return new VDABackupOptions(jobConfig.processing, agent.GetFileSystemSeparator());
        }
    }
}
