using System.Linq;
using System.Windows;
using TalviVel.UI.Shared.Business.Agents.Vsphere;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.SQL;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Checks what a wizard page holds and writes it into the restore options the wizard finishes
    /// with. A check that fails tells the user why and returns false.
    /// </summary>
    public static class ValidateSaveData
    {
        private static bool Invalid(string message)
        {
            MessageBox.Show(message, Messages.MessageBoxWarningTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
            return false;
        }

        /// <summary>
        /// The safeset must be one of the job's, the two passwords must match, and an encrypted
        /// safeset needs its password.
        /// </summary>
        public static bool ValidateSafeset(AbstractRestoreOptions restoreOptions, SelectSafesetViewModel model)
        {
            Safeset safeset = model.Safesets.FirstOrDefault(item => item.Id.ToString() == model.SelectedSafesetId);
            if (safeset == null)
            {
                return Invalid(Messages.InvalidSafesetFormat);
            }
            if ((model.Password ?? string.Empty) != (model.PasswordVerify ?? string.Empty))
            {
                return Invalid(Messages.PasswordsDoNotMatchMessage);
            }
            if (safeset.IsEncrypted && string.IsNullOrEmpty(model.Password))
            {
                return Invalid(Messages.PasswordCannotBeBlankMessage);
            }
            restoreOptions.Safeset = safeset;
            if (safeset.IsEncrypted)
            {
                restoreOptions.Password = model.Password;
            }
            restoreOptions.SafesetLocation = model.SelectedSafesetLocation.LocationType == SafesetLocationType.AlternateSafesetLocation ?
                new SafesetLocation(SafesetLocationType.AlternateSafesetLocation, model.AlternateSafesetLocationPath.Trim()) :
                model.SelectedSafesetLocation;
            return true;
        }

        public static void SaveRestoreSelectionItems(AbstractRestoreOptions restoreOptions, ICatalogBrowseViewModel model)
        {
            restoreOptions.ClearAllItems();
            foreach (RestoreSelectionItem item in model.RestoreSelectedItems)
            {
                restoreOptions.AddItem(item);
            }
        }

        public static void SaveOptions(AbstractRestoreOptions restoreOptions, OptionsViewModel model)
        {
            restoreOptions.LogDetailLevel = model.LogDetailLevel;
            restoreOptions.EnableBandwidthThrottling = !model.UseAllAvailableBandwidth;
            ShareOptionViewModel shareOptions = model as ShareOptionViewModel;
            if (shareOptions != null && !shareOptions.ShowMountTimeoutWarning)
            {
                restoreOptions.MountOptions.MountTimeout = uint.Parse(shareOptions.MountTimeout);
            }
        }

        public static void SaveMountOptions(AbstractRestoreOptions restoreOptions, uint mountTimeout, bool useAllAvailableBandwidth)
        {
            restoreOptions.MountOptions.MountTimeout = mountTimeout;
            restoreOptions.EnableBandwidthThrottling = !useAllAvailableBandwidth;
        }

        /// <summary>
        /// A mount mode makes the wizard share the safeset instead of restoring it.
        /// </summary>
        public static void SaveRestoreModeSelectionOption(AbstractRestoreOptions restoreOptions, RestoreModeViewModel model)
        {
            model.ParentModel.WizType = model.SelectedMode.IsMount ? WizardType.Mount : model.WizardType;
            restoreOptions.IsMount = model.ParentModel.WizType == WizardType.Mount;
        }

        public static void SaveRestoreModeSelectionOption(AbstractRestoreOptions restoreOptions, RestoreTypeViewModel model)
        {
            ((VSphereRestoreOptions)restoreOptions).RestoreMode = ToVSphereRestoreMode(model.SelectedRestoreMode);
            restoreOptions.IsMount = model.SelectedRestoreMode == RestoreMode.FILE;
        }

        internal static VSphereRestoreMode ToVSphereRestoreMode(RestoreMode restoreMode)
        {
            return restoreMode == RestoreMode.VMDK ? VSphereRestoreMode.VirtualDiskFiles :
                restoreMode == RestoreMode.FILE ? VSphereRestoreMode.FileFolders : VSphereRestoreMode.VirtualMachines;
        }

        public static void SaveDestinationDatabase(AbstractRestoreOptions restoreOptions, DestinationDatabaseViewModel model)
        {
            SQLRestoreOptions options = (SQLRestoreOptions)restoreOptions;
            options.RestoreWithOriginalName = model.IsOriginalDatabase;
            options.AlternateDatabaseName = model.IsOriginalDatabase ? null : model.AlternateDBName.Trim();
            options.OverwriteExistingDatabases = model.IsOverrideExistingDatabases;
            options.NoRecovery = model.IsNoRecoveryOption;
            options.RestoreToOriginalLocation = model.IsDefaultLocation;
            options.AlternatePath = model.IsDefaultLocation ? null : model.AlternatePath.Trim();
        }

        /// <summary>
        /// The original datastore is sent as none chosen.
        /// </summary>
        public static void SaveDestinationDatastore(AbstractRestoreOptions restoreOptions, DestinationDatastoreViewModel model)
        {
            ((VSphereRestoreOptions)restoreOptions).DestinationDatastore =
                model.DestinationDatastoreType == DestinationDatastoreType.Original ? null : model.SelectedVsphereDatastore;
        }

        public static void SaveVMWareOptions(AbstractRestoreOptions restoreOptions, VMwareOptionsViewModel model)
        {
            VSphereRestoreOptions options = (VSphereRestoreOptions)restoreOptions;
            options.DestinationHost = model.DestinationHostType == DestinationHostType.Original ? null : model.SelectedVsphereHost;
            options.PowerOnVMAfterRestore = model.PowerOnVMAfterRestore;
        }

        public static void SaveVMDKDatastoreAndFolder(AbstractRestoreOptions restoreOptions, VMDKDataStoreViewModel model)
        {
            VSphereRestoreOptions options = (VSphereRestoreOptions)restoreOptions;
            options.DestinationDatastore = model.SelectedVsphereDatastore;
            options.DestinationFolder = model.SelectedFolder;
        }

        /// <summary>
        /// A new folder name must be a valid single name; a bad one shows the page's warning.
        /// </summary>
        public static bool ValidateNewDatastoreFolder(VMDKDataStoreViewModel model)
        {
            bool isValid = !string.IsNullOrWhiteSpace(model.NewFolder) &&
                model.NewFolder.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
            model.IsDatastoreFolderWarningVisible = !isValid;
            return isValid;
        }
    }
}
