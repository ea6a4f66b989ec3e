/*
 * Stores a new agent upgrade kit by hashing the kit bytes with SHA-256 and building an
 * AgentUpgrade entity from the DTO. The entity gets a fresh ID, the version split into its parts
 * and the hash serialized to JSON, and is then inserted and submitted. Afterwards the generated
 * ID, the random name element and the hash dictionary are written back onto the caller's DTO.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.Logging;
using Newtonsoft.Json;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    internal class CreateAgentUpgradeCommand : ICreateAgentUpgradeCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public CreateAgentUpgradeCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null) {
                LogManager.Logger.Error("Constructed SaveAgentUpgradeCommand with null database factory");
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        public void Execute(AgentUpgradeDto dto)
        {
            var fileHashes = new Dictionary<HashAlgorithm, string>();
            using (var SHA256 = new System.Security.Cryptography.SHA256Cng())
            {
                var sha256Bytes = SHA256.ComputeHash(dto.FileBytes);
                var stringBuilder = new StringBuilder();

                // Each byte becomes two lowercase hex digits, so 0x0A becomes "0a" and the 32-byte
                // digest becomes a 64-character string.
                foreach (var b in sha256Bytes)
                {
                    stringBuilder.Append(b.ToString("x2"));
                }

                fileHashes.Add(HashAlgorithm.Sha256, stringBuilder.ToString());
            }

            using (var context = databaseFactory.GetDataContext())
            {
                // AgentUpgradeVersion derives the major, minor, patch and build values from the
                // version string. These are stored alongside the full string.
                var version = new AgentUpgradeVersion(dto.Version);
                // The AgentKitHashes column holds the whole algorithm-to-hash dictionary as JSON,
                // not a bare hash string.
                var entity = new AgentUpgrade
                {
                    AgentUpgradeId = Guid.NewGuid(),
                    Architecture = dto.Architecture,
                    IsActive = dto.IsActive,
                    InstallerFilename = dto.InstallerFileName,
                    KitName = dto.KitName,
                    OperatingSystem = dto.OperatingSystem,
                    Version = dto.Version,
                    MajorVersion = version.MajorVersion,
                    MinorVersion = version.MinorVersion,
                    PatchVersion = version.PatchVersion,
                    BuildVersion = version.BuildVersion,
                    RandomNameElement = dto.RandomNameElement,
                    AgentKitHashes = JsonConvert.SerializeObject(fileHashes),
                    AgentKitType = dto.AgentKitType,
                    IsTemprorary = dto.IsTemprorary,
                    CreationDate = dto.CreationDate
                };

                context.GetTableForModification<AgentUpgrade>().InsertOnSubmit(entity);
                // SubmitChanges on the underlying data context performs the insert. If it throws,
                // the DTO is left without the new ID and hashes.
                context.DataContext.SubmitChanges();

                dto.AgentUpgradeId = entity.AgentUpgradeId;
                dto.RandomNameElement = entity.RandomNameElement;
                dto.AgentKitHashes = fileHashes;
            }
        }
    }
}
