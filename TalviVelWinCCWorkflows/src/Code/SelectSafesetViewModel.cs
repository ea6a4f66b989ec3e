using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Safeset, source location and password of a restore, read from the job the wizard model
    /// holds, and the download of the safeset's catalog from the vault.
    /// </summary>
    public class SelectSafesetViewModel : ViewModelBase
    {
        public delegate void DownloadCatalogsFromVaultCompletedHandler();

        public delegate void DownloadCatalogsFromVaultFailedHandler(Exception error);

        public event DownloadCatalogsFromVaultCompletedHandler DownloadCatalogsFromVaultCompleted;

        public event DownloadCatalogsFromVaultFailedHandler DownloadCatalogsFromVaultFailed;

        private Safeset selectedSafeset;
        private string selectedSafesetId;
        private SafesetLocation selectedSafesetLocation;
        private string alternateSafesetLocationPath;
        private string password;
        private string passwordVerify;
        private BrowseDialogModel browseDialogModel;
        private Thread downloadCatalogsThread;

        /// <summary>
        /// Without a job yet (a mount whose job is still to be picked) nothing is selected; the
        /// model is built again once the job is loaded.
        /// </summary>
        public SelectSafesetViewModel(WinCCWizardModel parentModel)
            : base(parentModel)
        {
            if (parentModel.Job != null)
            {
                this.AvailableSafesetLocations = new List<SafesetLocation> {
                    new SafesetLocation(SafesetLocationType.Vault, parentModel.Job.VaultReference.VaultComputerId.ToString()),
                    new SafesetLocation(SafesetLocationType.AlternateSafesetLocation, string.Empty) };
                this.selectedSafesetLocation = this.AvailableSafesetLocations[0];
                // The newest safeset is offered first.
                this.SelectedSafeset = this.Safesets.OrderByDescending(safeset => safeset.BackupTime).FirstOrDefault();
            }
        }

        public IAgent Agent
        {
            get { return this.ParentModel.Agent; }
        }

        public bool IsAgentNull
        {
            get { return this.ParentModel.Agent == null; }
        }

        public Vault Vault
        {
            get { return this.ParentModel.Vault; }
        }

        public IEnumerable<Safeset> Safesets
        {
            get { return this.ParentModel.Safesets ?? new Safeset[0]; }
        }

        public Safeset SelectedSafeset
        {
            get { return this.selectedSafeset; }
            set
            {
                this.selectedSafeset = value;
                this.OnPropertyChanged("SelectedSafeset");
                if (value != null)
                {
                    this.SelectedSafesetId = value.Id.ToString();
                }
            }
        }

        /// <summary>
        /// The safeset id as chosen or typed; a typed id selects the safeset with that id.
        /// </summary>
        public string SelectedSafesetId
        {
            get { return this.selectedSafesetId; }
            set
            {
                this.selectedSafesetId = value;
                this.selectedSafeset = this.Safesets.FirstOrDefault(safeset => safeset.Id.ToString() == value);
                this.OnPropertyChanged("SelectedSafesetId");
                this.OnPropertyChanged("IsSafesetComboboxEmpty");
            }
        }

        public bool IsSafesetComboboxEmpty
        {
            get { return string.IsNullOrWhiteSpace(this.selectedSafesetId); }
        }

        public List<SafesetLocation> AvailableSafesetLocations { get; private set; }

        public SafesetLocation SelectedSafesetLocation
        {
            get { return this.selectedSafesetLocation; }
            set
            {
                this.selectedSafesetLocation = value;
                this.OnPropertyChanged("SelectedSafesetLocation");
                this.OnPropertyChanged("IsAlternateSafesetLocationVisible");
            }
        }

        public bool IsAlternateSafesetLocationVisible
        {
            get { return this.selectedSafesetLocation.LocationType == SafesetLocationType.AlternateSafesetLocation; }
        }

        public string AlternateSafesetLocationPath
        {
            get { return this.alternateSafesetLocationPath; }
            set
            {
                this.alternateSafesetLocationPath = value;
                this.OnPropertyChanged("AlternateSafesetLocationPath");
            }
        }

        public void SetDefaultAvailableSafesetLocationToVault()
        {
            this.SelectedSafesetLocation = this.AvailableSafesetLocations[0];
        }

        public string Password
        {
            get { return this.password; }
            set
            {
                this.password = value;
                this.OnPropertyChanged("Password");
            }
        }

        public string PasswordVerify
        {
            get { return this.passwordVerify; }
            set
            {
                this.passwordVerify = value;
                this.OnPropertyChanged("PasswordVerify");
            }
        }

        public bool IsCatalogDownloaded { get; set; }

        public BrowseDialogModel BrowseDialogModel
        {
            get { return this.browseDialogModel ?? (this.browseDialogModel = new BrowseDialogModel(this.Agent)); }
        }

        public Uri ApplianceManagementConsoleURL
        {
            get { return this.BrowseDialogModel.ApplianceManagementConsoleURL; }
        }

        /// <summary>
        /// Has the agent download the selected safeset's catalog from the vault, waits for the
        /// agent's process to end, then raises Completed if the catalog is there, else Failed.
        /// </summary>
        public void DownloadCatalogsAsync()
        {
            uint safesetId = uint.Parse(this.SelectedSafesetId);
            IJob job = this.ParentModel.Job;
            string catalogPassword = this.Password;
            this.downloadCatalogsThread = new Thread(delegate()
            {
                try
                {
                    int processId = job.DownloadCatalogFromVault(new uint[] { safesetId }, catalogPassword);
                    Progress progress = job.LoadProcessProgress(processId);
                    while (progress.IsAlive)
                    {
                        Thread.Sleep(1000);
                        progress = job.LoadProcessProgress(processId);
                    }
                    if (!job.IsCatalogPresent(safesetId))
                    {
                        throw new InvalidOperationException(progress.StatusMessage);
                    }
                    this.IsCatalogDownloaded = true;
                    if (this.DownloadCatalogsFromVaultCompleted != null)
                    {
                        this.DownloadCatalogsFromVaultCompleted();
                    }
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception exception)
                {
                    LogManager.Logger.Error(exception, "Download of the catalog of safeset {0} failed.", safesetId);
                    if (this.DownloadCatalogsFromVaultFailed != null)
                    {
                        this.DownloadCatalogsFromVaultFailed(exception);
                    }
                }
            });
            this.downloadCatalogsThread.IsBackground = true;
            this.downloadCatalogsThread.Start();
        }

        public void AbortDownloadCatalogsAsync()
        {
            if (this.downloadCatalogsThread != null && this.downloadCatalogsThread.IsAlive)
            {
                this.downloadCatalogsThread.Abort();
            }
        }
    }

    /// <summary>
    /// The safeset page model of the vSphere restore wizard.
    /// </summary>
    public class VRASelectSafesetViewModel : SelectSafesetViewModel
    {
        public VRASelectSafesetViewModel(WinCCWizardModel parentModel)
            : base(parentModel)
        {
        }

        /// <summary>
        /// True when the restore type chosen differs from the mode the restore options hold.
        /// </summary>
        public bool IsRestoreModeChanged(TalviVel.UI.Shared.Business.Jobs.Restore.VSphere.VSphereRestoreMode restoreMode, RestoreMode selectedRestoreMode)
        {
            return restoreMode != ValidateSaveData.ToVSphereRestoreMode(selectedRestoreMode);
        }
    }
}
