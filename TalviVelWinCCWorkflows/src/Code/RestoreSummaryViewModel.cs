using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// The summary page of the WinCC wizard shows the lines the earlier pages put in the wizard
    /// model's summary list.
    /// </summary>
    public class RestoreSummaryViewModel : ViewModelBase
    {
        public RestoreSummaryViewModel(WinCCWizardModel parentModel)
            : base(parentModel)
        {
        }
    }

    /// <summary>
    /// The summary of a vSphere restore, built from the session's restore options and page models
    /// when the summary page is shown.
    /// </summary>
    public class VRARestoreSummaryViewModel : ViewModelBase
    {
        public VRARestoreSummaryViewModel(IAgent agent, RestoreWizardSession restoreWizardSession)
        {
            VSphereRestoreOptions options = (VSphereRestoreOptions)restoreWizardSession.RestoreOptions;
            List<SummaryItem> items = new List<SummaryItem>();
            items.Add(new SummaryItem(SharedResource.RestoreSummary_SafesetLocation, ItemType.TEXT,
                options.SafesetLocation.LocationType == SafesetLocationType.AlternateSafesetLocation ? options.SafesetLocation.InternalName :
                string.Format(SharedResource.SafesetLocation_Vault, restoreWizardSession.VRASelectSafesetViewModel.Vault.VaultName)));
            items.Add(new SummaryItem(SharedResource.RestoreSummary_RestoreFromSafeset, ItemType.TEXT, new SafesetFormatter().BaseFormat(
                new object[] { options.Safeset.Id, options.Safeset.Id, options.Safeset.BackupTime, agent.AgentFeatures.TimeZoneInfo }, false)));
            items.Add(new SummaryItem(SharedResource.RestoreSummary_NumberOfItemsIncluded, ItemType.TEXT, options.SelectionItems.Count().ToString()));
            if (options.RestoreMode == VSphereRestoreMode.FileFolders)
            {
                items.Add(new SummaryItem(SharedResource.RestoreSummary_ShareIdleTime, ItemType.TEXT,
                    options.MountOptions.MountTimeout + " " + SharedResource.RestoreSummary_ShareIdleTimeunit));
                items.Add(new SummaryItem(SharedResource.RestoreSummary_BandwidthSetting, ItemType.TEXT, BandwidthConverter.BaseFormat(!options.EnableBandwidthThrottling)));
            }
            else
            {
                if (options.RestoreMode == VSphereRestoreMode.VirtualMachines)
                {
                    DestinationDatastoreViewModel datastore = restoreWizardSession.DestinationDatastoreViewModel;
                    VMwareOptionsViewModel host = restoreWizardSession.VMwareOptionsViewModel;
                    items.Add(new SummaryItem(SharedResource.RestoreSummary_RestoreToDatastore, ItemType.TEXT,
                        new DestinationConverter().BaseFormat(new object[] { datastore.DestinationDatastoreType, datastore.SelectedVsphereDatastore })));
                    items.Add(new SummaryItem(SharedResource.RestoreSummary_RegisterToHost, ItemType.TEXT,
                        new HostConverter().BaseFormat(new object[] { host.DestinationHostType, host.SelectedVsphereHost })));
                    items.Add(new SummaryItem(SharedResource.RestoreSummary_PostRestoreBehavior, ItemType.TEXT, new PowerOnVMConverter().BaseFormat(options.PowerOnVMAfterRestore)));
                }
                else
                {
                    items.Add(new SummaryItem(SharedResource.RestoreSummary_RestoreToDatastore, ItemType.TEXT,
                        restoreWizardSession.VMDKDataStoreViewModel.SelectedDataStoreAndFolder));
                }
                items.Add(new SummaryItem(SharedResource.RestoreSummary_LogDetailLevel, ItemType.TEXT, options.LogDetailLevel.LocalizedText));
                items.Add(new SummaryItem(SharedResource.RestoreSummary_BandwidthSetting, ItemType.TEXT, BandwidthConverter.BaseFormat(!options.EnableBandwidthThrottling)));
            }
            this.SummaryItems = items;
        }

        public List<SummaryItem> SummaryItems { get; private set; }
    }
}
