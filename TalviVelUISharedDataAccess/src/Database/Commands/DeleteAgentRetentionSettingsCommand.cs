using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Marks a retention setting as deleted, as a save does for retentions the agent no longer
    /// has; the row stays. An unknown id is ignored.
    /// </summary>
    public class DeleteAgentRetentionSettingsCommand : IDeleteAgentRetentionSettingsCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public DeleteAgentRetentionSettingsCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void Execute(uint agentRetentionSettingsId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var retention = dataContext.GetTable<AgentRetentionSetting>().SingleOrDefault(r => r.AgentRetentionSettingsId == (int)agentRetentionSettingsId);
                if (retention != null && !retention.IsDeleted)
                {
                    retention.IsDeleted = true;
                    retention.DeletionDate = DateTime.UtcNow;
                    dataContext.DataContext.SubmitChanges();
                }
            }
        }
    }
}
