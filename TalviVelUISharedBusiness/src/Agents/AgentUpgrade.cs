/*
 * Holds an agent kit upgrade record in the business layer and converts it to and from the
 * data-access DTO. ToSharedBusinessObject copies the scalar fields, parses the kit type from its
 * string form and then rebuilds the hash map through SetAgentKitHashes, which matches each
 * data-access hash algorithm to the business enum by name. ToDto copies the fields back, but not
 * the hashes, DownloadUrl, IsTemprorary or CreationDate.
 */
using TalviVel.UI.Shared.DataAccess.Database;

namespace TalviVel.UI.Shared.Business.Agents
{
    using System;
    using System.Collections.Generic;
    using DTO = TalviVel.UI.Shared.DataAccess.DataTransferObjects;

    public class AgentUpgrade
    {
        /// <summary>
        /// Defaults are inactive, an empty hash map and the Standard kit type. Object initializers,
        /// as in ToSharedBusinessObject, override them afterwards.
        /// </summary>
        public AgentUpgrade()
        {
            this.IsActive = false;
            this.AgentKitHashes = new Dictionary<HashAlgorithm, string>();
            this.AgentKitType = AgentKitType.Standard;
        }

        public Guid AgentUpgradeId { get; set; }
        public string InstallerFileName { get; set; }
        public string Architecture { get; set; }
        public string KitName { get; set; }
        public string OperatingSystem { get; set; }
        public string Version { get; set; }
        public bool IsActive { get; set; }
        public byte[] FileBytes { get; set; }
        /// <summary>
        /// The setter is private, so outside this class the map changes only through the
        /// dictionary's own methods or through SetAgentKitHashes.
        /// </summary>
        public IDictionary<HashAlgorithm, string> AgentKitHashes { get; private set; }
        public string DownloadUrl { get; internal set; }

        public AgentKitType AgentKitType { get; set; }

        public bool IsTemprorary { get; set; }

        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Takes a dictionary of UI.Shared.DataAccess.Database.HashAlgorithm and converts values of which
        /// Business.AgentUpgrade.AgentKitHashes can use. The main reason being that
        /// UI.Shared.DataAccess.Database.HashAlgorithm uses SHA384, whereas Business.Agents.HashAlgorthm uses
        /// SHA1. So we cant just clone the contents of the dictioniaries, and must convert the entries, and
        /// preferably keep our abstractions of data access objects out of the business layer.
        /// </summary>
        /// <param name="agentKitHashes">The hashes to pull from.</param>
        public void SetAgentKitHashes(IDictionary<DataAccess.Database.HashAlgorithm, string> agentKitHashes)
        {
            // Clearing first makes a call replace the previous hashes rather than merge with them.
            this.AgentKitHashes.Clear();
            foreach (var kvp in agentKitHashes)
            {
                // Matches the enum member by name, ignoring case. A key with no same-named
                // business member makes Enum.Parse throw. Entries added before that point stay in
                // the map.
                var hashAlgorithm = (HashAlgorithm)Enum.Parse(typeof(HashAlgorithm), kvp.Key.ToString(), true);
                this.AgentKitHashes.Add(hashAlgorithm, kvp.Value);
            }
        }
    }

    public static class AgentUpgradeExtensions
    {
        public static DTO.AgentUpgradeDto ToDto(this AgentUpgrade upgrade)
        {
            return new DTO.AgentUpgradeDto(upgrade.AgentUpgradeId, upgrade.InstallerFileName)
            {
                Architecture = upgrade.Architecture,
                KitName = upgrade.KitName,
                OperatingSystem = upgrade.OperatingSystem,
                Version = upgrade.Version,
                IsActive = upgrade.IsActive,
                FileBytes = upgrade.FileBytes,
                AgentKitType = upgrade.AgentKitType.ToString()
            };
        }

        public static AgentUpgrade ToSharedBusinessObject(this DTO.AgentUpgradeDto dto)
        {
            AgentKitType agentKitType;
            // The TryParse result is ignored and the parse is case-sensitive, so a null or
            // unmatched string leaves the enum's zero value, which then replaces the constructor's
            // Standard default.
            Enum.TryParse(dto.AgentKitType, out agentKitType);
            var agentUpgrade = new AgentUpgrade
                                   {
                                       AgentUpgradeId = dto.AgentUpgradeId,
                                       Architecture = dto.Architecture,
                                       InstallerFileName = dto.InstallerFileName,
                                       KitName = dto.KitName,
                                       OperatingSystem = dto.OperatingSystem,
                                       Version = dto.Version,
                                       IsActive = dto.IsActive,
                                       DownloadUrl = dto.DownloadUrl,
                                       AgentKitType = agentKitType
                                   };
            // Hashes are set after construction because AgentKitHashes cannot be assigned in the
            // initializer.
            agentUpgrade.SetAgentKitHashes(dto.AgentKitHashes);
            return agentUpgrade;
        }
    }
}
