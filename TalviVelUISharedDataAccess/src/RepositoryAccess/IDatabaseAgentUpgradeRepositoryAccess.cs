/*
 * Manages agent upgrade records and their installer files. CreateAgentUpgradeFile stores bytes
 * under a name and returns a string, and DeleteAgentUpgradeFile takes a full path. Upgrades can be
 * set active or inactive, and temporary ones have their own bulk delete.
 */
using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
    public interface IDatabaseAgentUpgradeRepositoryAccess
    {
        AgentUpgradeDto SetAgentUpgradeState(Guid agentUpgradeId, bool active);
        string CreateAgentUpgradeFile(string installerFileNameWithRandomElement, byte[] fileBytes);
        void DeleteAgentUpgradeFile(string fullPath);
        void CreateAgentUpgrade(AgentUpgradeDto dto);
        /// <summary>
        /// includeTemprorary defaults to false, so callers that omit it pass false for temporary
        /// upgrades.
        /// </summary>
        IList<AgentUpgradeDto> GetAgentUpgrades(bool includeDeactivated, bool includeTemprorary = false);
        AgentUpgradeDto GetAgentUpgrade(Guid agentId);
        Version GetMinimumAgentUpgradeVersion(AgentUpgradeDto dto);

        void DeleteTemproraryAgentUpgrades();
        /// <summary>
        /// The deleteFile flag is passed together with a list of upgrade ids, so one call can
        /// remove many records at once.
        /// </summary>
        void DeleteAgentUpgrades(List<Guid> agentUpgradeIds, bool deleteFile);

        void CreateAgentUpgradeAvailableNotification(Guid agentUpgradeId);
    }
}
