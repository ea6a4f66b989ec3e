using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.RepositoryAccess;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.Business.Repositories
{
    /// <summary>
    /// Class for dealing with agent upgrade repository.
    /// </summary>
    public class AgentUpgradeRepository : IAgentUpgradeRepository
    {
        /// <summary>
        /// The x86.
        /// </summary>
        private const string x86 = "x86";

        /// <summary>
        /// The x86_64.
        /// </summary>
        private const string x86_64 = "x86_64";

        /// <summary>
        /// The bit 32.
        /// </summary>
        private const string Bit32 = "32-Bit";

        /// <summary>
        /// The bit 64.
        /// </summary>
        private const string Bit64 = "64-Bit";

        /// <summary>
        /// The access to the database.
        /// </summary>
        private readonly IDatabaseAgentUpgradeRepositoryAccess repositoryAccess;

        /// <summary>
        /// The agent upgrade information checker.
        /// </summary>
        private readonly IAgentUpgradeChecker agentUpgradeChecker;

        #region helper methods

        /// <summary>
        /// Gets the service to file architecture map.
        /// </summary>
        /// <value>The service to file architecture map.</value>
        private static IDictionary<string, string> ServiceToFileArchitectureMap
        {
            // A new dictionary is built on each read; keys are the service names, values the
            // lower-cased file description prefixes.
            get
            {
                return new Dictionary<string, string>
                {
                    { x86, Bit32.ToLowerInvariant() },
                    { x86_64, Bit64.ToLowerInvariant() }
                };
            }
        }

        /// <summary>
        /// Gets the file to service architecture map.
        /// </summary>
        /// <value>The file to service architecture map.</value>
        private static IDictionary<string, string> FileToServiceArchitectureMap
        {
            // Inverse of the service-to-file map; keys are lower case, so lookups must lower-case
            // the architecture first.
            get
            {
                return new Dictionary<string, string>
                {
                    { Bit32.ToLowerInvariant(), x86 },
                    { Bit64.ToLowerInvariant(), x86_64 }
                };
            }
        }

        /// <summary>
        /// Creates the appropriate upgrade exception.
        /// </summary>
        /// <param name="active">If set to <c>true</c> [active].</param>
        /// <param name="ex">The exception at hand.</param>
        /// <returns>the appropriate AgentUpgradeBusinessException.</returns>
        private static AgentUpgradeBusinessException CreateAppropriateUpgradeException(bool active, Exception ex)
        {
            // Keeps the not-found reason so callers can tell a missing id from a failed state
            // change; any other exception maps to the failure reason for the requested state.
            if (ex is AgentUpgradeBusinessException && ((AgentUpgradeBusinessException)ex).Reason == AgentUpgradeBusinessException.ReasonType.AgentUpgradeIdNotFound)
            {
                return new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.AgentUpgradeIdNotFound, ex);
            }

            return new AgentUpgradeBusinessException(active ? AgentUpgradeBusinessException.ReasonType.ActivateAgentUpgradeFailed : AgentUpgradeBusinessException.ReasonType.DeactivateAgentUpgradeFailed, ex);
        }

        /// <summary>
        /// Parses the type of the agent kit.
        /// </summary>
        /// <param name="kitType">Type of the kit.</param>
        /// <returns>The resulting agent kit type.</returns>
        private static AgentKitType ParseAgentKitType(string kitType)
        {
            // Matching is exact and case sensitive; any other text, including different casing,
            // gives Unknown rather than an error.
            switch (kitType)
            {
                case "Windows-Agent":
                    return AgentKitType.Standard;
                case "Hyper-V-Worker":
                    return AgentKitType.HyperVHost;
                case "Hyper-V-Coordinator":
                    return AgentKitType.HyperVManagement;
                case "vSphere-Recovery-Agent":
                    return AgentKitType.VRA;
                default:
                    return AgentKitType.Unknown;
            }
        }

        /// <summary>
        /// Determines whether the specified architecture is valid architecture.
        /// </summary>
        /// <param name="validArchitectures">The valid architectures.</param>
        /// <param name="architecture">The architecture.</param>
        /// <returns>Whether the specified architecture is valid architecture or not.</returns>
        private static bool IsValidArchitecture(IEnumerable<string> validArchitectures, string architecture)
        {
            // Throws KeyNotFoundException if validArchitectures holds a name other than x86 or
            // x86_64. Example: "x86_64" maps to "64-bit", which matches "64-Bit" ignoring case.
            return !string.IsNullOrWhiteSpace(architecture) && validArchitectures.Any(s => string.Equals(ServiceToFileArchitectureMap[s], architecture, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Populates the metadata.
        /// </summary>
        /// <param name="upgrade">The upgrade.</param>
        /// <param name="fullFilePath">The full file path.</param>
        /// <param name="validArchitectures">The valid architectures.</param>
        /// <exception cref="AgentUpgradeBusinessException"></exception>
        private static void PopulateMetadata(AgentUpgrade upgrade, string fullFilePath, IEnumerable<string> validArchitectures)
        {
            // Copied to an array so the sequence is enumerated once per architecture check.
            var validArchs = validArchitectures.ToArray();

            // With no file bytes, no metadata is set and no exception is thrown; the upgrade keeps
            // whatever values it already had.
            if (upgrade.FileBytes != null && upgrade.FileBytes.Length > 0)
            {
                string fileDescriptionType;

                // Only .exe installers can be read; every other extension is logged and rejected
                // as invalid.
                if (upgrade.InstallerFileName.ToLower().EndsWith(".exe"))
                {
                    upgrade.OperatingSystem = "Windows";

                    var versionInfo = FileVersionInfo.GetVersionInfo(fullFilePath);
                    var productVersion = versionInfo.ProductVersion;
                    upgrade.Version = productVersion;

                    // The file description must start with two words, the architecture and then
                    // the kit type, e.g. "64-Bit Windows-Agent". Fewer words throw
                    // IndexOutOfRangeException, and a missing description throws
                    // NullReferenceException.
                    var fileDescriptionComponents = versionInfo.FileDescription.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    var arch = fileDescriptionComponents[0];
                    fileDescriptionType = fileDescriptionComponents[1];

                    if (!IsValidArchitecture(validArchs, arch))
                    {
                        throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.InvalidUpgrade);
                    }

                    // Lower-cased because the map keys are lower case; the architecture was
                    // validated just above, so the lookup cannot miss.
                    upgrade.Architecture = FileToServiceArchitectureMap[arch.ToLowerInvariant()];
                }
                else
                {
                    LogManager.Logger.Error("Failed to extract metadata from kit $" + fullFilePath);
                    throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.InvalidUpgrade);
                }

                // The kit type is only set when the second word is present and not blank;
                // otherwise the existing value is kept.
                if (!String.IsNullOrWhiteSpace(fileDescriptionType))
                {
                    upgrade.AgentKitType = ParseAgentKitType(fileDescriptionType);
                }
            }
        }
        #endregion helper methods

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentUpgradeRepository" /> class.
        /// </summary>
        /// <param name="repositoryAccess">The repository access.</param>
        /// <param name="agentUpgradeChecker">The agent upgrade checker.</param>
        /// <exception cref="System.ArgumentNullException">
        /// repositoryAccess
        /// or
        /// agentUpgradeChecker
        /// </exception>
        public AgentUpgradeRepository(
            IDatabaseAgentUpgradeRepositoryAccess repositoryAccess,
            IAgentUpgradeChecker agentUpgradeChecker)
        {
            // The parameter names are passed as strings, so renaming a parameter will not update
            // the exception text.
            this.repositoryAccess = repositoryAccess ?? throw new ArgumentNullException("repositoryAccess");
            this.agentUpgradeChecker = agentUpgradeChecker ?? throw new ArgumentNullException("agentUpgradeChecker");
        }


        /// <summary>
        /// Creates a agent upgrade.
        /// </summary>
        /// <param name="upgrade">The agent upgrade to save.</param>
        /// <param name="validArchitectures">The valid architectures.</param>
        /// <param name="checkForMileroCert">if set to <c>true</c> [check for milero cert].</param>
        /// <exception cref="TalviVel.UI.Shared.Business.AgentUpgradeBusinessException">
        /// </exception>
        public void CreateAgentUpgrade(AgentUpgrade upgrade, string[] validArchitectures, bool checkForMileroCert)
        {
            try
            {
                var agentUpgradeDto = upgrade.ToDto();

                //Do everything that may throw an exception before writing the file to disk
                var fileFullPath = this.repositoryAccess.CreateAgentUpgradeFile(agentUpgradeDto.InstallerFileNameWithRandomElement, agentUpgradeDto.FileBytes);

                try
                {
                    //These check to see if the agent kit is actually valid. This prevents users from uploading
                    //and installing arbitrary executables posing as agent kits
                    this.agentUpgradeChecker.VerifyAuthenticodeSignature(fileFullPath);

                    if (checkForMileroCert)
                    {
                        // Runs after the Authenticode check, so the certificate test only sees a
                        // file whose signature has already been verified.
                        this.agentUpgradeChecker.CheckForMileroCertificate(agentUpgradeDto); // Will throw if not valid. Do not move this line around!
                    }

                    PopulateMetadata(upgrade, fileFullPath, validArchitectures);

                    // A duplicate is the same architecture, OS and version, or the same kit name
                    // ignoring case. Deactivated kits count, temporary ones do not. Metadata must
                    // be populated first, or these fields would be compared unset.
                    if (this.repositoryAccess.GetAgentUpgrades(true, false).Any(u => (u.Architecture == upgrade.Architecture && u.OperatingSystem == upgrade.OperatingSystem && u.Version == upgrade.Version) || u.KitName.Equals(upgrade.KitName, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        LogManager.Logger.Error("User uploaded a kit (" + fileFullPath + ") with the same architecture/os/version (" + upgrade.Architecture + "/" + upgrade.OperatingSystem + "/" + upgrade.Version + ") or as with the same name " + upgrade.KitName + " as an existing kit. Rejecting/deleting.");
                        throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.UpgradeAlreadyExists);
                    }

                    var minimumSupportedUpgradeKitVersion = this.repositoryAccess.GetMinimumAgentUpgradeVersion(upgrade.ToDto());

                    var uploadedKitVersion = new Version(upgrade.Version);
                    uploadedKitVersion = new Version(uploadedKitVersion.Major, uploadedKitVersion.Minor);

                    if (uploadedKitVersion < minimumSupportedUpgradeKitVersion)
                    {
                        LogManager.Logger.Error($"This agent installer ({uploadedKitVersion}) cannot be used for automatic upgrades. " +
                            $"An agent upgrade installer version must be later than version {minimumSupportedUpgradeKitVersion}.");
                        throw new AgentUpgradeInsufficientVersionBusinessException(minimumSupportedUpgradeKitVersion);
                    }

                    // The DTO was created before metadata extraction, so the extracted fields are
                    // copied back onto it before saving.
                    agentUpgradeDto.OperatingSystem = upgrade.OperatingSystem;
                    agentUpgradeDto.Version = upgrade.Version;
                    agentUpgradeDto.Architecture = upgrade.Architecture;
                    agentUpgradeDto.AgentKitType = upgrade.AgentKitType.ToString();
                    agentUpgradeDto.IsTemprorary = upgrade.IsTemprorary;
                    agentUpgradeDto.CreationDate = DateTime.UtcNow;
                    this.repositoryAccess.CreateAgentUpgrade(agentUpgradeDto);
                }
                catch (Exception ex)
                {
                    //we want to hold down thread that will try again
                    int sleepTimeInSeconds;
                    // When the setting is missing or not an integer, the pause defaults to 30
                    // seconds. It blocks the calling thread on every failure, including a rejected
                    // duplicate.
                    if (!Int32.TryParse(ConfigurationManager.AppSettings["CreateUpgradeFailurePauseTimeInSeconds"], out sleepTimeInSeconds))
                    {
                        sleepTimeInSeconds = 30;
                    }

                    Thread.Sleep(TimeSpan.FromSeconds(sleepTimeInSeconds));

                    //Deleting the agent upgrade... I know we removed the db metadata in the repositoryAccess.CreateAgentUpgrade
                    //if it failed. This removes the file.
                    this.repositoryAccess.DeleteAgentUpgradeFile(fileFullPath);
                    LogManager.Logger.Error("Deleteing " + fileFullPath + " from disk.");

                    LogManager.Logger.Error(ex);
                    // Rethrown unchanged so business exceptions keep their reason; the outer
                    // handler wraps only other exception types.
                    throw;
                }

                // The ID and hashes come back on the DTO from the save, so they are copied only
                // after CreateAgentUpgrade succeeds.
                upgrade.AgentUpgradeId = agentUpgradeDto.AgentUpgradeId;
                upgrade.SetAgentKitHashes(agentUpgradeDto.AgentKitHashes);
            }
            catch (AgentUpgradeBusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.CreateAgentUpgradeFailed, ex);
            }

            //Do this as a background task. No need to bother the end user with this.
            var task = Task.Factory.StartNew(() =>
            {
                this.repositoryAccess.DeleteTemproraryAgentUpgrades();
            });
        }

        /// <summary>
        /// Gets the agent upgrades.
        /// </summary>
        /// <param name="includeDeactivated">if set to <c>true</c> [include deactivated].</param>
        /// <param name="includeTemprorary">if set to <c>true</c> [include temproray agent upgrades in the results].</param>
        public ReadOnlyCollection<AgentUpgrade> GetAgentUpgrades(bool includeDeactivated, bool includeTemprorary = false)
        {
            try
            {
                return new ReadOnlyCollection<AgentUpgrade>(this.repositoryAccess.GetAgentUpgrades(includeDeactivated, includeTemprorary).Select(s => s.ToSharedBusinessObject()).ToList());
            }
            catch (Exception ex)
            {
                throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.GetAgentUpgradesFailed, ex);
            }
        }

        /// <summary>
        /// Gets the agent upgrade kit information by agent Id.
        /// </summary>
        /// <param name="agentId">The agent id.</param>
        public AgentUpgrade GetAgentUpgrade(Guid agentId)
        {
            try
            {
                AgentUpgradeDto dto = this.repositoryAccess.GetAgentUpgrade(agentId);
                // A null result means the agent has no upgrade record; it is reported as a failure
                // without an inner exception.
                if (dto == null)
                {
                    //The agent has not been registered/taken control of. Alert the user that they can't
                    // edit the upgrade setting.
                    throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.GetAgentUpgradeFailed);
                }
                return dto.ToSharedBusinessObject();
            }
            catch (AgentUpgradeBusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.GetAgentUpgradeFailed, ex);
            }
        }

        /// <summary>
        /// Sets the state of an agent upgrade to either be active or inactive.
        /// </summary>
        /// <param name="agentUpgradeId">The agent upgrade identifier.</param>
        /// <param name="active">The state that you want to set an agent upgrade to. True if it should be active otherwise false.</param>
        /// <returns>The agent upgrade that was written to the database</returns>
        /// <exception cref="AgentUpgradeBusinessException">Thrown if failed to set agent upgrade to the state specified.</exception>
        public AgentUpgrade SetAgentUpgradeState(Guid agentUpgradeId, bool active)
        {
            try
            {
                if (active)
                {
                    // Includes deactivated and temporary kits so that an inactive target can still
                    // be found.
                    var agentUpgrades = this.repositoryAccess.GetAgentUpgrades(true, true);

                    // SingleOrDefault throws if the ID appears twice; that exception is then
                    // mapped to ActivateAgentUpgradeFailed.
                    var currentUpgrade = agentUpgrades.SingleOrDefault(a => a.AgentUpgradeId == agentUpgradeId);
                    if (currentUpgrade == null)
                    {
                        throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.AgentUpgradeIdNotFound);
                    }

                    // Keeps one active kit per OS, architecture and kit type: the others are
                    // deactivated before the target is activated. The steps run one by one, so a
                    // failure midway can leave none active.
                    var activeUpgradesAgentCouldGetUpdated = agentUpgrades.Where(a => a.IsActive
                        && a.Architecture == currentUpgrade.Architecture
                        && a.OperatingSystem == currentUpgrade.OperatingSystem
                        && a.AgentKitType == currentUpgrade.AgentKitType
                        && a.AgentUpgradeId != agentUpgradeId);

                    foreach (var upgrade in activeUpgradesAgentCouldGetUpdated)
                    {
                        this.repositoryAccess.SetAgentUpgradeState(upgrade.AgentUpgradeId, false);
                    }
                }

                var agentUpgradeDto = this.repositoryAccess.SetAgentUpgradeState(agentUpgradeId, active);

                if (active)
                {
                    // A notification is raised only on activation, never on deactivation.
                    this.repositoryAccess.CreateAgentUpgradeAvailableNotification(agentUpgradeId);
                }

                return agentUpgradeDto.ToSharedBusinessObject();
            }
            catch (DataAccessException dataAccessException)
            {
                // A record not found in the data layer becomes AgentUpgradeIdNotFound, whichever
                // state was requested.
                if (dataAccessException.ErrorCode == DataAccessException.ReasonType.AgentUpgradeDoesNotExist)
                {
                    throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.AgentUpgradeIdNotFound, dataAccessException);
                }

                throw CreateAppropriateUpgradeException(active, dataAccessException);
            }
            catch (Exception ex)
            {
                throw CreateAppropriateUpgradeException(active, ex);
            }
        }

        /// <summary>
        /// Deletes the agent upgrades.
        /// </summary>
        /// <param name="agentUpgradeIds">List of agent upgrades (kits) to delete.</param>
        /// <param name="deleteFile">Remove the underlying kits/files.</param>
        public void DeleteAgentUpgrades(List<Guid> agentUpgradeIds, bool deleteFile)
        {
            try
            {
                this.repositoryAccess.DeleteAgentUpgrades(agentUpgradeIds, deleteFile);
            }
            catch (Exception ex)
            {
                throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.DeleteAgentUpgradesFailed, ex);
            }
        }
    }
}
