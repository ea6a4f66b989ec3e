using System.Text.RegularExpressions;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    /// <summary>
    /// Object implementation for "comparing" agent version string values.
    /// </summary>
    public class AgentUpgradeVersion
    {
        /// <summary>
        /// Minor and patch are each exactly one digit and build is at least four, e.g. "12.34.5678"
        /// gives major 12, minor 3, patch 4, build 5678.
        /// </summary>
        private readonly Regex versionRegex = new Regex(@"(\d+)\.(\d)(\d)\.(\d{4,})");

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentUpgradeVersion"/> class.
        /// </summary>
        /// <param name="version">The version string.</param>
        public AgentUpgradeVersion(string version)
        {
            // A non-matching string leaves the groups empty, so the parses below throw
            // FormatException; the match is not anchored, so extra text around the version is
            // ignored.
            var m = this.versionRegex.Match(version);

            this.MajorVersion = short.Parse(m.Groups[1].Value);
            this.MinorVersion = short.Parse(m.Groups[2].Value);
            this.PatchVersion = short.Parse(m.Groups[3].Value);
            // Builds longer than int range overflow here; "1.23.99999999999" throws
            // OverflowException.
            this.BuildVersion = int.Parse(m.Groups[4].Value);
        }

        /// <summary>
        /// Gets the major version.
        /// </summary>
        public short MajorVersion { get; private set; }

        /// <summary>
        /// Gets the minor version.
        /// </summary>
        public short MinorVersion { get; private set; }

        /// <summary>
        /// Gets the patch version.
        /// </summary>
        public short PatchVersion { get; private set; }

        /// <summary>
        /// Gets the build version.
        /// </summary>
        public int BuildVersion { get; private set; }
    }
}
