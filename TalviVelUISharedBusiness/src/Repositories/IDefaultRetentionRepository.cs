/*
 * Reads, saves and deletes default retentions. Save and delete each return a Retention, and delete
 * takes an integer id.
 */
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents.Configuration;

namespace TalviVel.UI.Shared.Business.Repositories
{
    public interface IDefaultRetentionRepository
    {
        List<Retention> GetDefaultRetentions();
        Retention SaveDefaultRetention(Retention retention);
        Retention DeleteDefaultRetention(int defaultRetentionId);
    }
}
