using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.WizardFramework;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Session of the vSphere restore wizard: the loaded job and its restore options, and one view
    /// model per page, kept for the whole wizard so the pages keep their choices when the user goes
    /// back and forth.
    /// </summary>
    public class RestoreWizardSession : WizardSession
    {
        private WinCCWizardModel model;

        public RestoreWizardSession(WinCCWizardModel model)
        {
            this.model = model;
            this.RestoreTypeViewModel = new RestoreTypeViewModel(model.Job);
            this.VRASelectSafesetViewModel = new VRASelectSafesetViewModel(model);
            this.CatalogBrowseViewModel = new CatalogBrowseViewModel();
            this.VMShareCatalogBrowseViewModel = new VMShareCatalogBrowseViewModel();
            this.VMDKShareCatalogBrowseViewModel = new VMDKShareCatalogBrowseViewModel();
            this.DestinationDatastoreViewModel = new DestinationDatastoreViewModel(model.Agent);
            this.VMwareOptionsViewModel = new VMwareOptionsViewModel(model.Agent);
            this.VMDKDataStoreViewModel = new VMDKDataStoreViewModel(model.Agent);
            this.VRAOptionViewModel = new VRAOptionViewModel(model.Job, model.RestoreOptions);
        }

        public IJob Job
        {
            get { return this.model.Job; }
        }

        public AbstractRestoreOptions RestoreOptions
        {
            get { return this.model.RestoreOptions; }
        }

        /// <summary>
        /// The kind of process the chosen restore mode starts: files and folders are shared, every
        /// other mode is restored.
        /// </summary>
        public ProcessCommandType ProcessCommandType
        {
            get
            {
                VSphereRestoreOptions options = this.RestoreOptions as VSphereRestoreOptions;
                if (options != null && options.RestoreMode == VSphereRestoreMode.FileFolders)
                {
                    return ProcessCommandType.Mount;
                }
                return ProcessCommandType.Restore;
            }
        }

        /// <summary>
        /// The job pick of a wizard opened from a restore from another computer; null otherwise.
        /// </summary>
        public MountSelectJobViewModel SelectJobViewModel { get; private set; }

        public RestoreTypeViewModel RestoreTypeViewModel { get; private set; }

        public VRASelectSafesetViewModel VRASelectSafesetViewModel { get; private set; }

        public CatalogBrowseViewModel CatalogBrowseViewModel { get; private set; }

        public VMShareCatalogBrowseViewModel VMShareCatalogBrowseViewModel { get; private set; }

        public VMDKShareCatalogBrowseViewModel VMDKShareCatalogBrowseViewModel { get; private set; }

        public DestinationDatastoreViewModel DestinationDatastoreViewModel { get; private set; }

        public VMwareOptionsViewModel VMwareOptionsViewModel { get; private set; }

        public VMDKDataStoreViewModel VMDKDataStoreViewModel { get; private set; }

        public VRAOptionViewModel VRAOptionViewModel { get; private set; }
    }
}
