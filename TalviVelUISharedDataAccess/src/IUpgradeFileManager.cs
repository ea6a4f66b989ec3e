using System.Linq;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Defines file management actions for agent upgrade software / deployment kits.
    /// </summary>
    public interface IUpgradeFileManager
    {
        /// <summary>
        /// Enable or disable a file
        /// </summary>
        /// <param name="filename">Name of file as it sits on a directory accessible to the CV UI.</param>
        /// <param name="active">True if this file should be allowed to be used for agent upgrades.  False if this file should not be used / is disabled from inclusion.</param>
        void SetAgentUpgradeState(string filename, bool active);

        /// <summary>
        /// Creates a deactivated upgrade.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="fileBytes">The file bytes.</param>
        /// <returns></returns>
        string CreateDeactivatedUpgrade(string filename, byte[] fileBytes);

        /// <summary>
        /// Deletes a deactivated upgrade.
        /// </summary>
        /// <param name="fullPath">The full path.</param>
        void DeleteDeactivatedUpgrade(string fullPath);

        /// <summary>
        /// Hides all exceptions from DeleteDeactivatedUpgrade.
        /// </summary>
        /// <param name="fullPath">The full path.</param>
        void TryDeleteDeactivatedUpgrade(string fullPath);
    }
}
