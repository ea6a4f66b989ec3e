using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents.Vsphere;

namespace TalviVel.UI.Shared.Business.Jobs.Restore.VSphere
{
    using RestoreOptions = TalviVel.Shared.AgentAPI.SOAP.RestoreOptions;

    /// <summary>
    /// Restore of a vSphere job: the mode, and for virtual machines and disks where they go; no
    /// datastore or host means the original one.
    /// </summary>
    [Serializable]
    public class VSphereRestoreOptions : AbstractRestoreOptions
    {
        internal const string RestoreModeParameter = "RestoreMode";
        internal const string DestinationDatastoreParameter = "DestinationDatastore";
        internal const string DestinationHostParameter = "DestinationHost";
        internal const string DestinationFolderParameter = "DestinationFolder";
        internal const string PowerOnVMAfterRestoreParameter = "PowerOnVMAfterRestore";

        private VSphereRestoreMode restoreMode = VSphereRestoreMode.VirtualMachines;

        public VSphereRestoreOptions()
        {
            restoreSelectionItems = new RestoreSelectionItemCollection(DataSourceType.VSphere);
        }

        public VSphereRestoreMode RestoreMode
        {
            get
            {
                return restoreMode;
            }

            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("RestoreMode");
                }

                if (restoreMode != value)
                {
                    restoreMode = value;
                    NotifyPropertyChanged("RestoreMode");
                }
            }
        }

        public bool PowerOnVMAfterRestore { get; set; }

        public VsphereDatastore DestinationDatastore { get; set; }

        public VsphereHost DestinationHost { get; set; }

        public string DestinationFolder { get; set; }

        internal override void AddToSoapObject(RestoreOptions restoreOptions)
        {
            JobSource dataSource = restoreOptions.dataSources[0];
            PairList parameters = new PairList { entries = dataSource.parameters };
            parameters[RestoreModeParameter] = restoreMode.OriginalValue;
            parameters[PowerOnVMAfterRestoreParameter] = PowerOnVMAfterRestore.ToString().ToLowerInvariant();
            if (DestinationDatastore != null)
            {
                parameters[DestinationDatastoreParameter] = DestinationDatastore.Id;
            }

            if (DestinationHost != null)
            {
                parameters[DestinationHostParameter] = DestinationHost.Id;
            }

            if (!string.IsNullOrEmpty(DestinationFolder))
            {
                parameters[DestinationFolderParameter] = DestinationFolder;
            }

            dataSource.parameters = parameters.entries;
        }
    }
}
