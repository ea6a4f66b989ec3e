/*
 * Reads and writes agent upgrade events. Saving an event returns its Guid, which can then be
 * passed in to create a reboot notification for that event.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
    public interface IDatabaseAgentUpgradeEventRepositoryAccess
    {
        /// <summary>
        /// Results are limited to the given list of company ids and to a DateTimeOffset bound, and
        /// come back as DTOs.
        /// </summary>
        IList<AgentUpgradeEventDto> GetAgentUpgradeEvents(IList<Guid> companyIds, DateTimeOffset afterDate);

        Guid SaveAgentUpgradeEvent(bans.AutoUpgradeEvent autoUpgradeEvent);

        void SetAgentUpgradeStatus(AgentInfoDto agentDto, string upgradeEventType);

        void CreateAgentUpgradeRebootNotification(Guid agentUpgradeEventId);
    }
}
