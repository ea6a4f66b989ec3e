/*
 * Base for backup plans that are saved through a distributed agent rather than registered on a
 * vault. A plan exists on the coordinator once its jobReference is set, which happens either when
 * it is loaded from a JobConfig or on its first save. SaveWithCache checks the encryption options,
 * agent type and intra-daily schedules, creates or updates the plan, and maps each agent or
 * data-access failure to a business exception. The processing options come from the coordinator
 * configuration for a new plan, or from the stored JobProcessing for a loaded plan.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Agents.DistributedAgents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Encryption;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Vaults;
using System;
using CoordinatorConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.CoordinatorConfiguration;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Subclasses such as VDAJob set the job type and build the SOAP configuration.
    /// </summary>
    [Serializable]
    public abstract class AbstractBackupPlan : AbstractJob
    {
        /// <summary>
        /// Kept only to be passed to the distributed agent on save; only the setter is overridden
        /// here.
        /// </summary>
        private Guid environmentId;
        /// <summary>
        /// Both constructors that take a CoordinatorConfiguration stamp this onto every plan they
        /// build.
        /// </summary>
        private const String defaultSignature = "BACKUPPLANSIGNATURE";
        /// <summary>
        /// Used by VDAJob as the deferAfter value of its default processing options.
        /// </summary>
        protected readonly int defaultDeferAfter = 480;

        /// <summary>
        /// Loads an existing plan, so the reference is built at once from the stored id and name,
        /// and a save updates it instead of creating it.
        /// </summary>
        internal AbstractBackupPlan(JobConfig jobConfig, CoordinatorConfiguration coordinatorConfiguration, IAgentInternal agent)
            : base(jobConfig, coordinatorConfiguration, agent)
        {
            this.jobReference = new BackupPlanReference(jobConfig.jobId, jobConfig.name);
            this.signature = defaultSignature;
        }

        /// <summary>
        /// Builds a new, unsaved plan: no reference yet, and encryption defaults to AES-256, which
        /// SaveWithCache validates.
        /// </summary>
        internal AbstractBackupPlan(CoordinatorConfiguration coordinatorConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : base(coordinatorConfiguration, agent, vaultReference) 
        {
            this.signature = defaultSignature;
            this.EncryptionOptions.Type = EncryptionType.Aes256;
        }
        
        /// <summary>
        /// Neither the signature nor a reference is set by this constructor.
        /// </summary>
        internal AbstractBackupPlan(IAgentInternal agent)
            : base(agent)
        {
        }

        public override String Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                // The base name is set first; if the reference step below throws, the new name
                // stays in place.
                base.Name = value;
                // A BackupPlanReference cannot be renamed, so a saved plan gets a new reference
                // with the same id. A null or empty name makes that constructor throw. An unsaved
                // plan keeps a null reference, and its name is picked up on the first save.
                if(this.jobReference != null)
                {
                    this.jobReference = new BackupPlanReference(this.jobReference.JobId, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the environment id.
        /// </summary>
        public override Guid EnvironmentId
        {
            set
            {
                // The stored value goes to SaveJob as the environment the plan is saved under.
                this.environmentId = value;
            }
        }

        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            // The message carries the runtime type, so on a VDAJob it begins "VDAJob does not
            // provide".
            throw new NotSupportedException(this.GetType().Name + " does not provide default restore options through this method.");
        }

        public override void SaveWithCache(bool includeCacheSave, out AlertStatus agentResponse)
        {
            try
            {
                // Saving with the cache is refused outright, and the caller ends up with a
                // SaveJobFailed error.
                if (includeCacheSave)
                {
                    throw new JobBusinessException(JobBusinessException.ReasonType.SaveJobFailed);
                }
                this.EncryptionOptions.Validate();

                // Only distributed agents can hold backup plans; any other agent kind ends in
                // SaveJobFailed.
                IDistributedAgentInternal distributedAgent = this.agent as IDistributedAgentInternal;

                if (distributedAgent == null)
                {
                    throw new JobBusinessException(JobBusinessException.ReasonType.SaveJobFailed);
                }

                // Validation runs before a reference is created, so a plan that fails it is left
                // unsaved and without a reference.
                this.ValidateJobWithIntraDailySchedules();
                // A null reference marks an unsaved plan: it gets a new Guid as its id, and
                // SaveJob is told to create it.
                if (this.jobReference == null)
                {
                    // Create a BackupPlanReference reference                    
                    this.jobReference = new BackupPlanReference(Guid.NewGuid().ToString(), this.Name);
                    try
                    {
                        distributedAgent.SaveJob(this, this.environmentId, true, out agentResponse);
                    }
                    catch
                    {
                        // Rolling back keeps the plan counted as unsaved, so a retry creates it
                        // again with a fresh id instead of trying to update a plan that does not
                        // exist.
                        this.jobReference = null;
                        throw;
                    }
                }
                else
                {
                    // The plan already has a reference, so the flag is false and the existing plan
                    // is updated.
                    distributedAgent.SaveJob(this, this.environmentId, false, out agentResponse);
                }
            }
            catch (BusinessException)
            {
                // Business exceptions pass through unchanged, so they are not rewrapped as
                // SaveJobFailed by the last catch.
                throw;
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                // Three known agent error codes map to specific reasons. Any other code becomes
                // SaveJobFailed and carries the exception's localized text.
                switch (ex.RootCause.ErrorCode)
                {
                    case TalviVel.Shared.AgentStatusCodes.Errors.ENVIRONMENT_CONFIGURATION_CONNECTION_FAILED:     // -800
                        throw new JobBusinessException(JobBusinessException.ReasonType.CannotConnectToVault, ex);
                    case TalviVel.Shared.AgentStatusCodes.Errors.BACKUP_REPOSITORY_ALREADY_EXISTS:                                // -614
                        throw new JobBusinessException(JobBusinessException.ReasonType.JobAlreadyExists, ex);
                    case TalviVel.Shared.AgentStatusCodes.Errors.BACKUP_REPOSITORY_CANNOT_CREATE:                                // -607
                        throw new JobBusinessException(JobBusinessException.ReasonType.CannotRegisterJobToTheVault, ex);
                    default:
                        throw new JobBusinessException(JobBusinessException.ReasonType.SaveJobFailed, ex.ToLocalizedString(), ex);
                }
            }
            catch (DataAccess.DataAccessException ex)
            {
                // Data-access reasons are translated one by one. The two VM and retention cases
                // raise distributed-agent exceptions instead of job exceptions.
                switch (ex.ErrorCode)
                {
                    case DataAccess.DataAccessException.ReasonType.JobAlreadyExists:
                        throw new JobBusinessException(JobBusinessException.ReasonType.JobAlreadyExists, ex);
                    case DataAccess.DataAccessException.ReasonType.JobDoesNotExist:
                        throw new JobBusinessException(JobBusinessException.ReasonType.JobDoesNotExist, ex);
                    case DataAccess.DataAccessException.ReasonType.IncludedVMsAlreadyProtected:
                        throw new DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType.IncludedVMsAlreadyProtected, ex);
                    case DataAccess.DataAccessException.ReasonType.AgentRetentionDoesNotExist:
                        throw new DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType.AgentRetentionDoesNotExist, ex);
                    default:
                        throw new JobBusinessException(JobBusinessException.ReasonType.SaveJobFailed, ex);
                }
            }
            catch (Exception ex)
            {
                // Any other failure, including the agent-type check above, is reported as
                // SaveJobFailed with the cause attached.
                throw new JobBusinessException(JobBusinessException.ReasonType.SaveJobFailed, ex);
            }
        }


        protected override void CreateProcessingOptions ()
		{
            // A new plan's processing options come from the agent configuration, limited to the
            // compression levels the agent supports and to its retentions.
            processingOptions = new BackupPlanProcessingOptions(agentConfiguration, agent.AgentFeatures.SupportedCompressionLevels, this.agentConfiguration.Retentions);
            // The vault reference passed to the constructor is carried into the processing
            // options.
            processingOptions.VaultReference = this.vaultReference;
		}


        protected override void LoadProcessingOptions(JobProcessing jobProcessing)
		{
            // A loaded plan rebuilds its options from the stored JobProcessing, with the same
            // compression and retention limits as a new plan.
            processingOptions = new BackupPlanProcessingOptions(jobProcessing, agent.AgentFeatures.SupportedCompressionLevels, this.agentConfiguration.Retentions);
		}
    }
}
