/*
 * Loads the retention settings of one agent that are not marked deleted, as DTOs. Execute joins
 * agents to retention settings on the agent surrogate id, keeps the rows whose agent matches the
 * given agent id, and projects each row into an AgentRetentionSettingsDto.
 */
namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DataTransferObjects;
    using Linq;

    public class LoadAgentRetentionSettingsListCommand : ILoadAgentRetentionSettingsListCommand
    {
        private IDatabaseFactory databaseFactory;

        public LoadAgentRetentionSettingsListCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        public IList<AgentRetentionSettingsDto> Execute(Guid agentId)
        {
            using (var dataContext = databaseFactory.GetDataContext())
            {
                // ToList runs the query inside the using block, so the rows are read before the
                // data context is disposed. An unknown agent id gives an empty list. The DTO's
                // lastUpdatedOn is filled from LastCacheUpdate, and the copy and day counts are
                // cast to int.
                return
                   (from agent in dataContext.GetTable<Agent>()
                    from ar in dataContext.GetTable<AgentRetentionSetting>()
                    where agent.AgentSurrogateID == ar.AgentSurrogateID && ar.IsDeleted == false
                    where agent.agentID == agentId
                     select new AgentRetentionSettingsDto() { agentRetentionSettingsId = ar.AgentRetentionSettingsId, agentSurrogateId = ar.AgentSurrogateID, name = ar.Name, onlineCopies = (int)ar.OnlineCopies, onlineDays = (int)ar.OnlineDays, archiveDays = (int)ar.ArchiveDays, createdOn = ar.CreatedOn, lastUpdatedOn = ar.LastCacheUpdate, agentRetentionId = ar.AgentRetentionId, policyId = ar.PolicyId, retentionType = ar.RetentionType }).ToList();
            }
        }
    }
}
