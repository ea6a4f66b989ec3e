using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.AppAware;
using TalviVel.UI.Shared.Business.Jobs.Encryption;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Jobs.Log;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Schedule;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// The event handler that is called when a property value on a Job instance changes.
    /// </summary>
    public delegate void JobChangedHandler(IJob job);

    /// <summary>
    /// Contract for a backup job; start methods return the id of the new process for progress
    /// tracking.
    /// </summary>
    public interface IJob
    {
        /// <summary>
        /// Event that fires whenever something that may affect the UI is changed on the Job instance.
        /// Subscribing to this event allows you to do things like have the UI reflect
        /// if the Job instance has unsaved changes.
        /// </summary>
        event JobChangedHandler OnJobChanged;

        /// <summary>
        /// Fixed when the job is created.
        /// </summary>
        JobType JobType { get; }
        string Description { get; set; }

        /// <summary>
        /// Returns the reference object for accessing this Job's Encryption Options.
        /// </summary>
        EncryptionOptions EncryptionOptions { get; }
        BackupSelectionItemCollection IncludeItems { get; }
        BackupSelectionItemCollection ExcludeItems { get; }

        /// <summary>
        /// The unique reference to this Job.
        /// </summary>
        JobReference JobReference { get; }

        LogOptions LogOptions { get; }
        string Name { get; set; }
        /// <summary>
        /// Read only, so a job cannot be changed between native and non-native.
        /// </summary>
        bool NativeJob { get; }
        IProcessingOptions ProcessingOptions { get; }
        Schedule.Schedule Schedule { get; }

        /// <summary>
        /// The reference to the Vault used with this Job.
        /// </summary>
        VaultReference VaultReference { get; set; }

        /// <summary>
        /// The name of the Vault used with this Job.
        /// </summary>
        string VaultName { get; set; }

        /// <summary>
        /// Set the environment Id for the environment the job currently belongs to.
        /// </summary>
        Guid EnvironmentId { set; }


        /// <summary>
        /// Single-safeset form; propertyBag is optional.
        /// </summary>
        IBrowseTree GetCatalogBrowseTree(uint safesetId, PropertyBag propertyBag = null);
        /// <summary>
        /// Multi-safeset form, where propertyBag has no default and must be passed, even as null.
        /// </summary>
        IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, PropertyBag propertyBag);
        /// <summary>
        /// Searches across the catalogs of the given safesets.
        /// </summary>
        ICatalogSearcher GetCatalogSearcher(IEnumerable<uint> safestIds);
        BackupOptions GetDefaultBackupOptions();
        AbstractRestoreOptions GetDefaultRestoreOptions();
        ReadOnlyCollection<Safeset> LoadSafesets();
        /// <summary>
        /// Problems are reported through warnings; includeCacheSave controls whether the cache is
        /// saved too.
        /// </summary>
        void SaveWithCache(bool includeCacheSave, out AlertStatus warnings);

        /// <summary>
        /// Starts a backup process.
        /// </summary>
        /// <returns>ProcessId of the new backup process.</returns>
        int StartBackup(BackupOptions backupOptions);

        /// <summary>
        /// Starts a restore process.
        /// </summary>
        /// <returns>ProcessId of the new restore process.</returns>
        int StartRestore(AbstractRestoreOptions restoreOptions);

        /// <summary>
        /// Starts a synch process.
        /// </summary>
        /// <returns>ProcessId of the new sync process.</returns>
        int StartSynch();

        /// <summary>
        /// Starts a share process.
        /// </summary>
        /// <returns>ProcessId of the new process.</returns>
        int StartShare(AbstractRestoreOptions restoreOptions);

        /// <summary>
        /// Checks to see if a safeset/catalog is present in the local disk cache
        /// </summary>
        /// <param name="safesetIds">Specific safesets to check. If null, checks all safesets for this job.</param>
        bool IsCatalogPresent(params uint[] safesetIds);

        /// <summary>
        /// Downloads a remote catalog to the local cache
        /// </summary>
        /// <returns>The process Id</returns>
        int DownloadCatalogFromVault(uint[] safesetIds, string password);

        /// <summary>
        /// Use with an id returned by one of the Start methods.
        /// </summary>
        Progress LoadProcessProgress(int processId);
        ReadOnlyCollection<BackupType> AvailableBackupTypes { get; }
        VaultFeatures GetVaultFeatures();
        bool SupportMount { get; }
        bool IsVaultSupportRandomRestore { get; }
        /// <summary>
        /// Gives the detailed mount state, such as RebootRequired, beyond SupportMount.
        /// </summary>
        MountCapabilityStatus MountCapabilityStatus { get; }
        bool SupportsSqlServerAwarenessDbRestore { get; }
        /// <summary>
        /// Retry count and delay are configured together for failed runs.
        /// </summary>
        int NumberOfRetries { get; set; }
        int DelayBeforeRetry { get; set; }
        bool EnableVMApplicationAwareness { get; set; }
        IAppAwareSettings AppAwareSettings { get; set; }
        bool EnableRansomwareDetection { get; set; }
    }
}
