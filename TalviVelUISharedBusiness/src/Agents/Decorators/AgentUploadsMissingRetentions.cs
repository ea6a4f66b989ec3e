/*
 * Intercepts both job-save paths and, before forwarding the save, adds every default intra-daily
 * retention to the agent's configuration when the job's schedule has an intra-daily entry. Missing
 * retentions are found by name against the configuration loaded from cache and appended, and the
 * configuration is saved back only if something was added. Validation failures propagate
 * unchanged. Any other failure is wrapped in an AgentBusinessException with reason
 * FailedToUploadRetentions, and the job is not saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Repositories;
using TalviVel.UI.Shared.Business.Utils;

namespace TalviVel.UI.Shared.Business.Agents.Decorators
{
    public class AgentUploadsMissingRetentions : AgentDecorator
    {
        private readonly IDefaultRetentionRepository retentionRepository;
        private int MaxValidityHoursForCachedData { get; }

        public AgentUploadsMissingRetentions(IAgentAPIInternal decorated, IDefaultRetentionRepository retentionRepository, IConfigurationManagerWrapper configurationManager) : base(decorated)
        {
            this.retentionRepository = retentionRepository ?? throw new ArgumentNullException(nameof(retentionRepository));
            if (configurationManager == null) throw new ArgumentNullException(nameof(configurationManager));
            // Read once here; the same limit is used for the later load and save of the agent
            // configuration.
            MaxValidityHoursForCachedData = configurationManager.GetIntFromAppSettings("MaxValidityHoursForCachedData");
        }

        public override void SaveNewJobWithCache(AbstractJob job, ref string jobId, bool includeCacheSave, out AlertStatus agentResponse)
        {
            // Runs first, so a failed upload stops the job save before it reaches the wrapped
            // agent.
            UploadMissingRetentions(job);
            DecoratedAgent.SaveNewJobWithCache(job, ref jobId, includeCacheSave, out agentResponse);
        }

        public override void SaveExistingJobWithCache(AbstractJob job, bool includeCacheSave, out AlertStatus agentResponse)
        {
            UploadMissingRetentions(job);
            DecoratedAgent.SaveExistingJobWithCache(job, includeCacheSave, out agentResponse);
        }

        private void UploadMissingRetentions(IJob job)
        {
            try
            {
                if (job.Schedule.HasIntraDailyEntry)
                {
                    UploadIntraDailyRetentions();
                }
            }
            catch (ValidationBusinessException)
            {
                // Validation errors are rethrown unwrapped, keeping their type and stack trace.
                throw;
            }
            catch(Exception ex)
            {
                throw new AgentBusinessException(AgentBusinessException.ReasonType.FailedToUploadRetentions, ex);
            }
            
        }

        private void UploadIntraDailyRetentions()
        {
            var agentConfiguration = DecoratedAgent.LoadAgentConfigurationWithCache(fromCache: true, maxValidityHoursForCachedData: MaxValidityHoursForCachedData);
            // Templates are matched by name: with intra-daily templates A and B and a
            // configuration already holding A, only B is added.
            var retentionsToUpload = GetIntraDailyRetentionTemplates().ToList().Where(x => !agentConfiguration.Retentions.Contains(x.Name)).ToList();
            if (retentionsToUpload.Any())
            {
                agentConfiguration.Retentions.AddRange(retentionsToUpload);
                DecoratedAgent.SaveAgentConfigurationWithCache(agentConfiguration, maxValidityHoursForCachedData: MaxValidityHoursForCachedData, agentResponse: out var agentResponse);
            }
        }

        private IEnumerable<Retention> GetIntraDailyRetentionTemplates() => retentionRepository
            .GetDefaultRetentions()
            .Where(r => r.RetentionType == AgentRetentionType.IntraDaily);
    }
}
