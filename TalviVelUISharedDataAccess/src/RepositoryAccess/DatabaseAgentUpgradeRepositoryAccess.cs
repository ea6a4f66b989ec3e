/*
 * Manages agent upgrade packages across two stores: rows in the web database, and installer files
 * handled by the upgrade file manager. The site management database supplies the file host URL,
 * the UNC path and the minimum version. Creating a package takes two separate calls, one writing
 * the file to the deactivated area and one inserting the row. Activation changes the row first,
 * then the file, and undoes the row change if the file step throws. Deletion removes rows one at a
 * time, optionally deleting each deactivated file first.
 */
namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlTypes;
    using System.IO;
    using System.Linq;
    using Database;
    using DataTransferObjects;
    using Linq;
    using Logging;
    using System.Data.Linq;

    /// <summary>
    /// Provides access to database repository for agent upgrade.
    /// </summary>
    /// <remarks>Implements <see cref="IDatabaseAgentUpgradeRepositoryAccess"/>.</remarks>
    public class DatabaseAgentUpgradeRepositoryAccess : IDatabaseAgentUpgradeRepositoryAccess
    {
        /// <summary>
        /// The default minimum windows version that corresponds to AgentUpgradeWindowsMinimumVersion property of SiteManagementSiteConfiguration
        /// The version set on 11/26/2014 for the submittal of agent 8.70.
        /// </summary>
        protected internal const string DefaultMinAgentUpgradeWindowsVersion = "8.71";

        /// <summary>
        /// The Windows operating system type.
        /// </summary>
        protected internal const string WindowsOperatingSystemType = "Windows";

        /// <summary>
        /// The agent kit type name corresponding to standard (non-appliance) agents.
        /// </summary>
        protected internal const string AgentKitTypeName = "Standard";

        /// <summary>
        /// The default minimum agent upgrade version. 
        /// </summary>
        protected internal const string DefaultMinAgentUpgradeVersion = "0.0.0";

        /// <summary>
        /// Only the first two dependencies are checked for null. The two-argument constructor
        /// leaves upgradeFileManager and webCcDatabase null, so an instance built that way can only
        /// use methods that touch the database factory and the site management database.
        /// </summary>
        private readonly IDatabaseFactory databaseFactory;
        private readonly ISiteManagementDatabase siteManagementDb;
        private readonly IUpgradeFileManager upgradeFileManager;
        private readonly IWebCcDatabase webCcDatabase;

        /// <summary>
        /// Age limit for DeleteTemproraryAgentUpgrades: temporary rows created more than this many
        /// hours before the current UTC time are deleted.
        /// </summary>
        private const int MaxHoursInactiveKit = 24;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseAgentUpgradeRepositoryAccess" /> class.
        /// </summary>
        /// <param name="databaseFactory">The database factory.</param>
        /// <param name="siteManagementDb">The site management database.</param>
        public DatabaseAgentUpgradeRepositoryAccess(IDatabaseFactory databaseFactory, ISiteManagementDatabase siteManagementDb)
            : this(databaseFactory, siteManagementDb, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseAgentUpgradeRepositoryAccess" /> class.
        /// </summary>
        /// <param name="databaseFactory">The database factory.</param>
        /// <param name="siteManagementDb">The site management database.</param>
        /// <param name="upgradeFileManager">The upgrade file manager.</param>
        /// <param name="webCcDatabase">The web cc database.</param>
        /// <exception cref="ArgumentNullException"><paramref name="databaseFactory "/>is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="siteManagementDb "/>is null.</exception>
        public DatabaseAgentUpgradeRepositoryAccess(
            IDatabaseFactory databaseFactory,
            ISiteManagementDatabase siteManagementDb,
            IUpgradeFileManager upgradeFileManager,
            IWebCcDatabase webCcDatabase)
        {
            // Both required arguments throw ArgumentNullException, but only a missing factory is
            // logged first.
            if (databaseFactory == null)
            {
                LogManager.Logger.Error("Tried to construct DatabaseAgentUpgradeRepositoryAccess with null database factory");
                throw new ArgumentNullException("databaseFactory");
            }

            if (siteManagementDb == null)
            {
                throw new ArgumentNullException("siteManagementDb");
            }

            this.databaseFactory = databaseFactory;
            this.siteManagementDb = siteManagementDb;
            this.upgradeFileManager = upgradeFileManager;
            this.webCcDatabase = webCcDatabase;
        }

        /// <summary>
        /// Creates the file in the agent upgrade file folder.
        /// </summary>
        /// <param name="installerFileNameWithRandomElement">Name of the installer file.</param>
        /// <param name="fileBytes">The file bytes.</param>
        /// <returns>The full path to the file.</returns>
        /// <exception cref="ArgumentException">The installerFileName must not be empty.;installerFileName</exception>
        public string CreateAgentUpgradeFile(string installerFileNameWithRandomElement, byte[] fileBytes)
        {
            // The file goes into the deactivated area, so the new package isn't live until
            // SetAgentUpgradeState activates it. The returned full path is what
            // DeleteAgentUpgradeFile takes.
            return this.upgradeFileManager.CreateDeactivatedUpgrade(installerFileNameWithRandomElement, fileBytes);
        }

        /// <summary>
        /// Deletes the agent upgrade file.
        /// </summary>
        /// <param name="fullPath">The name of the file.</param>
        public void DeleteAgentUpgradeFile(string fullPath)
        {
            // The bulk delete path uses TryDeleteDeactivatedUpgrade, but this method calls the
            // plain delete, and nothing here catches its failures.
            this.upgradeFileManager.DeleteDeactivatedUpgrade(fullPath);
        }

        /// <summary>
        /// Creates the agent upgrade.
        /// </summary>
        /// <param name="dto">The agent upgrade to create.</param>
        public void CreateAgentUpgrade(AgentUpgradeDto dto)
        {
            // Writes only the database row. The installer file is created separately by
            // CreateAgentUpgradeFile.
            this.databaseFactory.GetCreateAgentUpgradeCommand().Execute(dto);
        }

        /// <summary>
        /// Gets the agent upgrade.
        /// </summary>
        /// <param name="includeDeactivated">Indicates whether deactivated upgrades should be included.</param>
        /// <param name="includeTemprorary">Indicates whether temporary upgrades should be included.</param>
        /// <returns>the agent upgrades.</returns>
        public IList<AgentUpgradeDto> GetAgentUpgrades(bool includeDeactivated, bool includeTemprorary = false)
        {
            // The public file host URL is read again on every call and passed to the command along
            // with both filters.
            var fileHostPublicUrl = this.siteManagementDb.GetFileHostPublicUrl();
            return this.databaseFactory.GetGetAgentUpgradesCommand().Execute(includeDeactivated, fileHostPublicUrl, includeTemprorary);
        }

        /// <summary>
        /// Returns the agent upgrade with the given ID.
        /// </summary>
        /// <param name="agentId">ID of the agent to be upgrade.</param>
        /// <returns>the agent upgrade.</returns>
        public AgentUpgradeDto GetAgentUpgrade(Guid agentId)
        {
            // The id is passed unchanged to the command, together with the current file host URL.
            var fileHostPublicUrl = this.siteManagementDb.GetFileHostPublicUrl();
            return this.databaseFactory.GetAgentUpgradeCommand().Execute(agentId, fileHostPublicUrl);
        }

        /// <summary>
        /// Returns the minimum required agent upgrade version from the site management database.
        /// </summary>
        /// <param name="dto">Object to hold specific agent upgrade parameters.</param>
        /// <returns>The minimum agent upgrade version.</returns>
        public Version GetMinimumAgentUpgradeVersion(AgentUpgradeDto dto)
        {
            using (var context = this.siteManagementDb.GetDataContext())
            {
                // Only standard-kit Windows agents have a configured minimum. Any other OS or kit
                // type gets 0.0.0, which every version meets.
                if (dto.OperatingSystem == WindowsOperatingSystemType && dto.AgentKitType == AgentKitTypeName)
                {
                    // The AgentUpgradeWindowsMinimumVersion config row overrides the built-in
                    // 8.71, which parses to major 8, minor 71. SingleOrDefault throws if the key
                    // appears more than once, and Version throws if the stored text is not a valid
                    // version.
                    return
                        new Version(
                            context.GetTable<SiteConfiguration>()
                                .Where(siteConfig => siteConfig.ConfigKey == "AgentUpgradeWindowsMinimumVersion")
                                .Select(siteConfig => siteConfig.ConfigValue)
                                .SingleOrDefault()
                            ?? DefaultMinAgentUpgradeWindowsVersion);
                }

                return new Version(DefaultMinAgentUpgradeVersion);
            }
        }

        /// <summary>
        /// Sets the agent upgrade state.
        /// </summary>
        /// <param name="agentUpgradeId">The agent upgrade id.</param>
        /// <param name="active">whether the upgrade is to be made active or not.</param>
        /// <returns>The updated agent upgrade Dto.</returns>
        public AgentUpgradeDto SetAgentUpgradeState(Guid agentUpgradeId, bool active)
        {
            var fileHostPublicUrl = this.siteManagementDb.GetFileHostPublicUrl();
            // The row is changed first because the DTO it returns supplies the installer file name
            // that the file manager needs.
            var upgradeDto = this.webCcDatabase.SetAgentUpgradeState(agentUpgradeId, active, fileHostPublicUrl);
            try
            {
                var fileName = upgradeDto.InstallerFileNameWithRandomElement;
                this.upgradeFileManager.SetAgentUpgradeState(fileName, active);
            }
            catch (Exception)
            {
                // Sets the row back to the opposite state, so the database doesn't report a state
                // the files never reached, then rethrows the original exception. If this reverting
                // call throws, its exception replaces the original.
                this.webCcDatabase.SetAgentUpgradeState(agentUpgradeId, !active, fileHostPublicUrl);
                throw;
            }

            return upgradeDto;
        }

        /// <summary>
        /// Delete Temproary Agent Upgrades which are older than 24 hours;
        /// </summary>
        public void DeleteTemproraryAgentUpgrades()
        {
            try
            {
                using (var context = this.webCcDatabase.GetDataContext())
                {
                    // Example: at 12:00 UTC, a temporary row created at 11:00 UTC the previous day
                    // is older than 24 hours and is selected. One created at 13:00 the previous
                    // day is kept.
                    List<AgentUpgrade> agentUpgrades = context.GetTable<AgentUpgrade>().Where(a => a.IsTemprorary == true && a.CreationDate < DateTime.UtcNow.AddHours(-MaxHoursInactiveKit)).ToList();
                    // Files are deleted too. Unlike the public overload, this path does not check
                    // for active packages.
                    this.DeleteAgentUpgrades(context, agentUpgrades, true);
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged, even one part way through. Rows deleted before it
                // stay deleted, because each deletion is submitted on its own.
                LogManager.Logger.Error("Unable to delete inactive Agents: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates Agent Upgrade Available Notification record.
        /// </summary>
        /// <param name="agentUpgradeId">Agent Upgrade id.</param>
        public void CreateAgentUpgradeAvailableNotification(Guid agentUpgradeId)
        {
            try
            {
                using (var context = this.webCcDatabase.GetDataContext())
                {
                    // Gathers this upgrade's notifications that have no SentDate, newest
                    // activation first, so the first entry is the record to reuse.
                    var availableNotifications = context.GetTable<AgentUpgradeAvailableNotification>().Where(notification => notification.AgentUpgradeId == agentUpgradeId && !notification.SentDate.HasValue).OrderByDescending(notification => notification.AgentUpgradeActivationDate).ToList();
                    AgentUpgradeAvailableNotification newRecord = availableNotifications.FirstOrDefault();
                    // A new row is inserted only when none is pending. Otherwise the newest
                    // pending row is kept and only its activation date moves forward, so repeated
                    // activations don't pile up unsent notifications.
                    if (newRecord == null)
                    {
                        newRecord = new AgentUpgradeAvailableNotification()
                        {
                            AgentUpgradeId = agentUpgradeId
                        };
                        context.GetTableForModification<AgentUpgradeAvailableNotification>().InsertOnSubmit(newRecord);
                    }

                    newRecord.AgentUpgradeActivationDate = DateTimeOffset.UtcNow;
                    // For a new record the list is empty, so nothing is marked. For a reused
                    // record, every older pending row in the list is marked as sent.
                    this.SetSentDateForOtherNotSentNotifications(newRecord.AgentUpgradeAvailableNotificationId, availableNotifications);
                    context.DataContext.SubmitChanges();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failed notification never fails the
                // caller.
                LogManager.Logger.Error("Unable to create/update  Agent Upgrade Available Notification" + ex.Message);
            }
        }

        /// <summary>
        /// Marks every pending notification except the kept one as sent, using SqlDateTime.MinValue
        /// so the value fits SQL Server's datetime range and the rows no longer match the not-sent
        /// query. The caller's SubmitChanges saves these changes.
        /// </summary>
        private void SetSentDateForOtherNotSentNotifications(int newNotificationId, IEnumerable<AgentUpgradeAvailableNotification> availableNotifications)
        {
            AgentUpgradeAvailableNotification[] oldNotSentNotifications = availableNotifications.Where(notification => notification.AgentUpgradeAvailableNotificationId != newNotificationId).ToList().ToArray();
            if (oldNotSentNotifications.Any())
            {
                LogManager.Logger.Error(string.Format("Found {0} not sent 'Agent Upgrade - Available' notifications:", oldNotSentNotifications.Count()));
                foreach (AgentUpgradeAvailableNotification record in oldNotSentNotifications)
                {
                    DateTime sqlDate = SqlDateTime.MinValue.Value;

                    record.SentDate = sqlDate;
                    LogManager.Logger.Error(string.Format("'Agent Upgrade - Available' notification with Id = {0} ", record.AgentUpgradeAvailableNotificationId)
                    + string.Format("and AgentUpgradeId = {0} marked as sent at {1}", record.AgentUpgradeId, sqlDate));
                }
            }
        }

        /// <summary>
        /// Ids with no matching row are skipped without error, because only matching rows are
        /// loaded. When files are to be deleted, any active package in the set throws
        /// ArgumentException before anything is removed.
        /// </summary>
        public void DeleteAgentUpgrades(List<Guid> agentUpgradeIds, bool deleteFile)
        {
            using (var context = this.webCcDatabase.GetDataContext())
            {
                var agentUpgrades = context.GetTable<AgentUpgrade>().Where(a => agentUpgradeIds.Contains(a.AgentUpgradeId)).ToList();

                if (deleteFile)
                    ThrowIfActiveAgentUpgradesExist(agentUpgrades);

                this.DeleteAgentUpgrades(context, agentUpgrades, deleteFile);
            }
        }

        /// <summary>
        /// The UNC root is read once, and only when files are to be deleted.
        /// </summary>
        private void DeleteAgentUpgrades(IDataContextAccess context, List<AgentUpgrade> agentUpgrades, bool deleteFile)
        {
            string fileHostUncLocation = null;
            if (deleteFile)
            {
                fileHostUncLocation = this.siteManagementDb.GetFileHostUncLocationData().FileHostUncLocation;
            }

            var agentUpgradeTable = context.GetTableForModification<AgentUpgrade>();
            foreach (var agentUpgrade in agentUpgrades)
            {
                if (deleteFile)
                {
                    // Try to delete the file, but don't fail if we can't.
                    var fullPath = this.GenerateFullPathToFile(fileHostUncLocation, agentUpgrade);
                    this.upgradeFileManager.TryDeleteDeactivatedUpgrade(fullPath);
                }

                // Submitting inside the loop commits each deletion on its own rather than as one
                // batch.
                agentUpgradeTable.DeleteOnSubmit(agentUpgrade);
                context.DataContext.SubmitChanges();
            }
        }
        /// <summary>
        /// Rebuilds the deactivated file path from the row. For InstallerFilename setup.exe and
        /// RandomNameElement ab12, the path is the UNC root, then the deactivated folder name, then
        /// setup-ab12.exe.
        /// </summary>
        string GenerateFullPathToFile(string fileHostUncLocation, AgentUpgrade agentUpgrade)
        {
            var sourcePath = Path.Combine(fileHostUncLocation, UpgradeFileManager.DeactivatedFolderName);
            var sourceFileName = Path.GetFileNameWithoutExtension(agentUpgrade.InstallerFilename) + "-" + agentUpgrade.RandomNameElement + Path.GetExtension(agentUpgrade.InstallerFilename);
            return Path.Combine(sourcePath, sourceFileName);
        }

        /// <summary>
        /// Collects every active id so that one exception lists all blocking packages,
        /// comma-separated, e.g. "Cannot delete active agent upgrades: id1,id2".
        /// </summary>
        private void ThrowIfActiveAgentUpgradesExist(List<AgentUpgrade> agentUpgrades)
        {
            var invalidIds =
                agentUpgrades
                    .Where(a => a.IsActive)
                    .Select(a => a.AgentUpgradeId)
                    .ToList();

            if (invalidIds.Any())
                throw new ArgumentException("Cannot delete active agent upgrades: " + String.Join(",", invalidIds), "agentUpgradeIds");
        }
    }
}
