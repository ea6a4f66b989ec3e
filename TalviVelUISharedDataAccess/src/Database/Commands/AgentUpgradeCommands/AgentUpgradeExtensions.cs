using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    /// <summary>
    /// Extensions for agent upgrade
    /// </summary>
    public static class AgentUpgradeExtensions
    {
        /// <summary>
        /// Converts to dto.
        /// </summary>
        /// <param name="agentUpgrade">The agent upgrade.</param>
        /// <param name="fileHostPublicUrl">The file host public URL.</param>
        /// <returns>An AgentUpgradeDto.</returns>
        public static AgentUpgradeDto ToDto(this TalviVel.UI.Shared.DataAccess.Linq.AgentUpgrade agentUpgrade, string fileHostPublicUrl)
        {
            // The hashes, file name, public URL and random name element go through the DTO
            // constructor; the remaining fields are copied as stored.
            return new AgentUpgradeDto(agentUpgrade.AgentUpgradeId, agentUpgrade.InstallerFilename, agentUpgrade.AgentKitHashes, fileHostPublicUrl, agentUpgrade.RandomNameElement)
            {
                Architecture = agentUpgrade.Architecture,
                KitName = agentUpgrade.KitName,
                OperatingSystem = agentUpgrade.OperatingSystem,
                Version = agentUpgrade.Version,
                IsActive = agentUpgrade.IsActive,
                AgentKitType = agentUpgrade.AgentKitType,
                IsTemprorary = agentUpgrade.IsTemprorary,
                CreationDate = agentUpgrade.CreationDate
            };
        }
    }
}
