using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Vaults;
using System;
using System.Configuration;
using JobType = TalviVel.UI.Shared.Business.Jobs.JobType;
using CoordinatorConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.CoordinatorConfiguration;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;
using Constants = TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// This factory class encapsulates the creation of JOB objects. In future releases the
    /// creation of the JOB objects will be encapsulated in this class.
    /// </summary>
    internal class JobFactory
    {
        /// <summary>
        /// Gets the AllowEOLJobCreation setting
        /// </summary>
        public static bool AllowEndOfLifedJobs()
        {
            bool allowEndOfLifedJobs;
            // A missing or unparsable setting leaves the out value false, so retired job types
            // stay blocked unless the setting parses as true.
            bool.TryParse(ConfigurationManager.AppSettings["AllowEOLJobCreation"], out allowEndOfLifedJobs);

            // This reads configuration on every call, so a changed setting takes effect on the
            // next job creation.
            return allowEndOfLifedJobs;
        }

        /// <summary>
        /// Loads the specified job configuration.
        /// </summary>
        /// <param name="jobConfig">the job configuration.</param>
        /// <param name="agentConfiguration">the agent configuration to which the job belongs.</param>
        /// <param name="agent">the agent to which the job belongs.</param>
        /// <returns>a job with the specified configuration.</returns>
        internal static AbstractJob Load(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
        {
            if (jobConfig == null)
            {
                throw new ArgumentNullException("jobConfig");
            }
            if (agentConfiguration == null)
            {
                throw new ArgumentNullException("agentConfiguration");
            }
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            // The match is on the stored type name, not on JobType. Retired types still load here
            // whatever the setting, so existing jobs stay readable.
            switch (jobConfig.Type)
            {
                // Thunder / Lightning
                case Constants.JobTypeName.LocalFS:
                    // One stored type name maps to two job classes. The agent's current operating
                    // mode decides which, so the same config can load differently if the mode
                    // changes.
                    if (agent.SystemInfo.AgentOperatingMode == Agents.SystemInfo.OperatingMode.DatasetOnly)
                    {
                        return new DatasetJob(jobConfig, agentConfiguration, agent);
                    }
                    else
                    {
                        return new LocalFileJob(jobConfig, agentConfiguration, agent);
                    }

                // VShield
                case Constants.JobTypeName.VSphere:
                    return new VSphereJob(jobConfig, agentConfiguration, agent);

                // Lightning-SQL, SQL 2008 R2 Extension
                case Constants.JobTypeName.SqlServer:
                // Both SQL type names load into one job class; the config carries which variant it
                // is.
                case Constants.JobTypeName.SqlServer2012:
                    return new SQLJob(jobConfig, agentConfiguration, agent);

                // Lightning-Exchange 2007, Exchange 2010 Mailbox
                case Constants.JobTypeName.Exchange:
                    return new Exchange2007Job(jobConfig, agentConfiguration, agent);

                // Exchange 2010 DAG
                case Constants.JobTypeName.Exchange2010:
                    return new Exchange2010Job(jobConfig, agentConfiguration, agent);

                // Lightning-UNC
                case Constants.JobTypeName.UNC:
                    return new UNCJob(jobConfig, agentConfiguration, agent);

                // Lightning-Exchange EEbackup
                case Constants.JobTypeName.Exchange2003:
                    return new Exchange2003Job(jobConfig, agentConfiguration, agent);

                // Lightning-NFS
                case Constants.JobTypeName.NFS:
                    return new NFSJob(jobConfig, agentConfiguration, agent);

                // Lightning-Exchange MAPI
                case Constants.JobTypeName.ExchangeMapi:
                    return new ExchangeMAPIJob(jobConfig, agentConfiguration, agent);

                // Lightning-Oracle (offline, VSS)
                case Constants.JobTypeName.Oracle:
                    return new OracleJob(jobConfig, agentConfiguration, agent);

                // VMware
                case Constants.JobTypeName.VMWare:
                    return new VMwareJob(jobConfig, agentConfiguration, agent);

                // Lightning-SharePoint
                case Constants.JobTypeName.SharePoint:
                    return new SharepointJob(jobConfig, agentConfiguration, agent);

                // Volume Image
                case Constants.JobTypeName.VIMG:
                    return new VIMGJob(jobConfig, agentConfiguration, agent);

                // A type name that appears only in the coordinator overload, such as Hyper-V or
                // VDA, lands here and fails.
                default:
                    throw new NotSupportedException("Cannot load job of type: " + jobConfig.type);
            }
        }

        /// <summary>
        /// Creates a job.
        /// </summary>
        /// <param name="jobType">the job type.</param>
        /// <param name="agentConfiguration">the configuration of the agent owning the job.</param>
        /// <param name="agent">the agent owning the job.</param>
        /// <param name="vaultReference">a reference to the vault to which the job will write its backups.</param>
        /// <returns>a job.</returns>
        internal static AbstractJob Create(
            JobType jobType,
            AgentConfiguration agentConfiguration,
            IAgentInternal agent,
            VaultReference vaultReference)
        {
            if (jobType == null)
            {
                throw new ArgumentNullException("jobType");
            }
            if (agentConfiguration == null)
            {
                throw new ArgumentNullException("agentConfiguration");
            }
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            // The setting is read once per call. Only the SQL Server branch consults it.
            bool allowEndOfLifedJobs = AllowEndOfLifedJobs();

            // Checks run in order and the first match wins. JobType equality decides, so a new
            // type needs its own branch ahead of the final throw.
            if (jobType.Equals(JobType.LocalFile))
            {
                // Thunder / Lightning
                if (agent.SystemInfo.AgentOperatingMode == Agents.SystemInfo.OperatingMode.DatasetOnly)
                {
                    return new DatasetJob(agentConfiguration, agent, vaultReference);
                }
                else
                {
                    return new LocalFileJob(agentConfiguration, agent, vaultReference);
                }
            }

            // SqlServer2012 is always allowed. Only the older SqlServer type depends on the
            // setting.
            if (jobType.Equals(JobType.SqlServer2012))
            {
                return new SQLJob(agentConfiguration, agent, vaultReference, jobType);
            }

            // SQL 2008 is EOL
            if (allowEndOfLifedJobs && jobType.Equals(JobType.SqlServer))
            {
                return new SQLJob(agentConfiguration, agent, vaultReference, jobType);
            }

            // Exchange 2003 is EOL
            if (jobType.Equals(JobType.Exchange))
            {
                return new Exchange2003Job(agentConfiguration, agent, vaultReference);
            }
            // Lightning-Exchange 2007, Exchange 2010 Mailbox
            if (jobType.Equals(JobType.ExchangeVss))
            {
                return new Exchange2007Job(agentConfiguration, agent, vaultReference);
            }
            // Exchange 2010 DAG
            if (jobType.Equals(JobType.Exchange2010))
            {
                return new Exchange2010Job(agentConfiguration, agent, vaultReference);
            }
            // VShield
            if (jobType.Equals(JobType.VSphere))
            {
                return new VSphereJob(agentConfiguration, agent, vaultReference);
            }
            // Lightning-UNC
            if (jobType.Equals(JobType.Unc))
            {
                return new UNCJob(agentConfiguration, agent, vaultReference);
            }
            // Lightning-NFS
            if (jobType.Equals(JobType.Nfs))
            {
                return new NFSJob(agentConfiguration, agent, vaultReference);
            }
            // Lightning-Oracle (offline, VSS)
            if (jobType.Equals(JobType.Oracle))
            {
                return new OracleJob(agentConfiguration, agent, vaultReference, jobType);
            }
            // Volume Image
            if (jobType.Equals(JobType.VolumeImage))
            {
                return new VIMGJob(agentConfiguration, agent, vaultReference);
            }

            // Types that Load accepts but that have no branch here, such as MAPI, SharePoint and
            // VMware, end here, so those jobs can be loaded but not created.
            throw new JobBusinessException(JobBusinessException.ReasonType.JobTypeNotSupported);
        }

        /// <summary>
        /// Loads the specified job configuration.
        /// </summary>
        /// <param name="jobConfig">the job configuration.</param>
        /// <param name="coordinatorConfiguration">the agent configuration to which the job belongs.</param>
        /// <param name="agent">the agent to which the job belongs.</param>
        /// <returns>a job with the specified configuration.</returns>
        internal static AbstractJob Load(JobConfig jobConfig, CoordinatorConfiguration coordinatorConfiguration, IAgentInternal agent)
        {
            if (jobConfig == null)
            {
                throw new ArgumentNullException("jobConfig");
            }
            if (coordinatorConfiguration == null)
            {
                throw new ArgumentNullException("coordinatorConfiguration");
            }
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            // Coordinator-owned jobs are limited to these two type names. Agent job types fail
            // here even when valid.
            switch (jobConfig.Type)
            {
                // Hyper-V
                case Constants.JobTypeName.Hyperv:
                    return new HyperVJob(jobConfig, coordinatorConfiguration, agent);

                // VDA
                case Constants.JobTypeName.DA_MODE_ALL_VSS:
                    return new VDAJob(jobConfig, coordinatorConfiguration, agent);

                default:
                    throw new NotSupportedException("Cannot load job of type: " + jobConfig.type);
            }
        }

        /// <summary>
        /// Creates a job.
        /// </summary>
        /// <param name="jobType">the job type.</param>
        /// <param name="coordinatorConfiguration">the configuration of the agent owning the job.</param>
        /// <param name="agent">the agent owning the job.</param>
        /// <param name="vaultReference">a reference to the vault to which the job will write its backups.</param>
        /// <returns>a job.</returns>
        internal static AbstractJob Create(
            JobType jobType,
            CoordinatorConfiguration coordinatorConfiguration,
            IAgentInternal agent,
            VaultReference vaultReference)
        {
            if (jobType == null)
            {
                throw new ArgumentNullException("jobType");
            }
            if (coordinatorConfiguration == null)
            {
                throw new ArgumentNullException("coordinatorConfiguration");
            }
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }
            // Hyper-V
            if (jobType.Equals(JobType.HyperV))
            {
                // vaultReference is passed on unchecked; only the first three arguments are
                // null-checked.
                return new HyperVJob(coordinatorConfiguration, agent, vaultReference);
            }

            if (jobType.Equals(JobType.VDA))
            {
                return new VDAJob(coordinatorConfiguration, agent, vaultReference);
            }

            // Coordinator creation supports exactly Hyper-V and VDA.
            throw new JobBusinessException(JobBusinessException.ReasonType.JobTypeNotSupported);
        }
    }
}
