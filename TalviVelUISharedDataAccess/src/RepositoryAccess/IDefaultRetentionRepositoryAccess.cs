/*
 * Lists, saves and deletes default retention settings. Saving returns an
 * AgentRetentionSettingsDto, while deleting takes only an int id.
 */
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
    public interface IDefaultRetentionRepositoryAccess
    {
        List<AgentRetentionSettingsDto> GetDefaultRetentions();

        AgentRetentionSettingsDto SaveDefaultRetention(AgentRetentionSettingsDto dto);
        void DeleteDefaultRetention(int defaultRetentionId);
    }
}
