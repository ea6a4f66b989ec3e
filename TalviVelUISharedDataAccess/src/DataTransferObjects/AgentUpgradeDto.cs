/*
 * Describes an agent upgrade kit and derives its published file name and download link. The short
 * constructor delegates with empty hashes, an empty URL and a fresh GUID string as the random name
 * element. The full constructor also parses a JSON map of hash algorithm to hash string.
 * DownloadUrl joins the public file host and InstallerFileNameWithRandomElement, but only while
 * IsActive is true.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using TalviVel.UI.Shared.DataAccess.Database;

    using Newtonsoft.Json;

    /// <summary>
    /// Represents all the information to describe an agent upgrade kit available to customers.
    /// </summary>
    public class AgentUpgradeDto
    {
        /// <summary>
        /// Set only through the full constructor. It is empty when the short constructor is used,
        /// so an active kit built that way yields a URL that starts with a bare slash.
        /// </summary>
        private readonly string fileHostPublicUrl;

        public AgentUpgradeDto(Guid agentUpgradeId, string installerFileName)
            : this(
                agentUpgradeId,
                installerFileName,
                string.Empty,
                string.Empty,
                Guid.NewGuid().ToString())
        {
        }

        public AgentUpgradeDto(
            Guid agentUpgradeId,
            string installerFileName,
            string shaHashes,
            string fileHostPublicUrl,
            string randomNameElement)
        {
            this.AgentUpgradeId = agentUpgradeId;
            this.InstallerFileName = installerFileName;
            this.RandomNameElement = randomNameElement;
            this.fileHostPublicUrl = fileHostPublicUrl;

            // A null or empty string gives an empty map rather than null. A non-empty string must
            // be JSON whose keys convert to HashAlgorithm values, or deserialization throws.
            this.AgentKitHashes = !string.IsNullOrEmpty(shaHashes)
                ? JsonConvert.DeserializeObject<Dictionary<HashAlgorithm, string>>(shaHashes)
                : new Dictionary<HashAlgorithm, string>();
        }

        public Guid AgentUpgradeId { get; internal set; }

        public string InstallerFileName { get; private set; }

        public string Architecture { get; set; }

        public string KitName { get; set; }

        public string OperatingSystem { get; set; }

        public string Version { get; set; }

        public IDictionary<HashAlgorithm, string> AgentKitHashes { get; internal set; }

        public bool IsActive { get; set; }

        public byte[] FileBytes { get; set; }

        public string RandomNameElement { get; internal set; }

        public string AgentKitType { get; set; }

        public bool IsTemprorary { get; set; }

        public DateTime CreationDate { get; set; }

        public string DownloadUrl
        {
            get
            {
                // Inactive kits get an empty string, never null.
                if (this.IsActive)
                {
                    return this.fileHostPublicUrl + "/" + this.InstallerFileNameWithRandomElement;
                }
                return string.Empty;
            }
        }

        public string InstallerFileNameWithRandomElement
        {
            get
            {
                // Inserts the random element before the extension: "agent.msi" with element "abc"
                // becomes "agent-abc.msi". A name without an extension just gets "-abc" appended.
                return Path.GetFileNameWithoutExtension(this.InstallerFileName) + "-"
                       + this.RandomNameElement + Path.GetExtension(this.InstallerFileName);
            }
        }
    }
}
