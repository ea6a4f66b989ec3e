/*
 * Stores agent upgrades. It creates one with valid architectures and a checkForMileroCert flag,
 * and sets one active or inactive. It also lists upgrades, optionally including deactivated and
 * temporary ones, fetches one by id, and deletes several, optionally with their files.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Repositories
{
    public interface IAgentUpgradeRepository
    {
        AgentUpgrade SetAgentUpgradeState(Guid agentUpgradeId, bool active);
        void CreateAgentUpgrade(AgentUpgrade upgrade, string[] validArchitectures, bool checkForMileroCert);
        ReadOnlyCollection<AgentUpgrade> GetAgentUpgrades(bool includeDeactivated, bool includeTemprorary = false);
        AgentUpgrade GetAgentUpgrade(Guid agentId);
        void DeleteAgentUpgrades(List<Guid> agentUpgradeIds, bool deleteFile);
    }
}
