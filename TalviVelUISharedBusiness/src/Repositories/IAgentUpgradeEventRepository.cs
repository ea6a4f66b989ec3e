/*
 * Fetches agent upgrade event records for the given company ids, filtered by afterDate, as a
 * read-only collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Repositories
{
    public interface IAgentUpgradeEventRepository
    {
        ReadOnlyCollection<AgentUpgradeEventDto> GetAgentUpgradeEvents(IList<Guid> companyIds, DateTimeOffset afterDate);
    }
}
