using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Resources;
using TalviVel.WinCC.UserControls;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Picks a job that another computer backed up to a vault the agent is registered to:
    /// vault, then computer, then job, each list read from the agent. LoadJobInformation then has
    /// the agent download the job from the vault and loads what a restore of it needs.
    /// </summary>
    public class MountSelectJobViewModel : ViewModelBase
    {
        public event EventHandler JobDownloadCompleted;

        public event EventHandler GetJobInfoCompleted;

        public event Action<DownloadJobFromVaultError> DownloadJobFromVaultFailed;

        public event Action<LoadJobInfoError> LoadJobInfoFailed;

        private IEnumerable<Vault> vaults;
        private Vault selectedVault;
        private IEnumerable<Computer> computers;
        private Computer selectedComputer;
        private IEnumerable<JobInfo> jobs;
        private JobInfo selectedJob;
        private Thread loadJobInfoThread;

        public MountSelectJobViewModel(WinCCWizardModel parentModel)
            : base(parentModel)
        {
        }

        private IAgentInternal Agent
        {
            get { return (IAgentInternal)this.ParentModel.Agent; }
        }

        public bool IsAgentNull
        {
            get { return this.ParentModel.Agent == null; }
        }

        public JobMountMode SelectedJobMountMode { get; set; }

        public IEnumerable<Vault> Vaults
        {
            get
            {
                if (this.vaults == null)
                {
                    this.vaults = this.Load(() => this.Agent.LoadVaultCollection(), SharedResource.LoadVaultListFailed);
                }
                return this.vaults;
            }
        }

        public Vault SelectedVault
        {
            get { return this.selectedVault; }
            set
            {
                this.selectedVault = value;
                this.Computers = value == null ? null : this.Load(() => this.Agent.LoadComputersForVault(value), SharedResource.LoadComputersFailedFromVault);
                this.OnPropertyChanged("SelectedVault");
            }
        }

        public IEnumerable<Computer> Computers
        {
            get { return this.computers; }
            private set
            {
                this.computers = value;
                this.OnPropertyChanged("Computers");
                this.SelectedComputer = null;
            }
        }

        public Computer SelectedComputer
        {
            get { return this.selectedComputer; }
            set
            {
                this.selectedComputer = value;
                this.Jobs = value == null ? null : this.Load(() => value.LoadJobInfoListFromVault(), SharedResource.LoadJobsFailedFromComputer);
                this.OnPropertyChanged("SelectedComputer");
            }
        }

        public IEnumerable<JobInfo> Jobs
        {
            get { return this.jobs; }
            private set
            {
                this.jobs = value;
                this.OnPropertyChanged("Jobs");
                this.SelectedJob = null;
            }
        }

        public JobInfo SelectedJob
        {
            get { return this.selectedJob; }
            set
            {
                this.selectedJob = value;
                this.OnPropertyChanged("SelectedJob");
            }
        }

        public IJob Job { get; private set; }

        public Vault Vault { get; private set; }

        public IEnumerable<Safeset> Safesets { get; private set; }

        public AbstractRestoreOptions RestoreOptions { get; private set; }

        /// <summary>
        /// A list the agent fails to give is reported through ExceptionCaught and left empty.
        /// </summary>
        private IEnumerable<T> Load<T>(Func<IEnumerable<T>> load, string message)
        {
            try
            {
                return load();
            }
            catch (Exception exception)
            {
                LogManager.Logger.Error(exception, message);
                this.OnExceptionCaught(new Exception(message, exception));
                return null;
            }
        }

        /// <summary>
        /// Downloads the selected job from the vault to the agent, then, unless the wizard only
        /// picks the job, loads it with its vault, safesets and default restore options. Runs on
        /// its own thread; the events are raised there, a failure through DownloadJobFromVaultFailed
        /// or LoadJobInfoFailed; an abort (AbortLoadingJobInfoAsync) ends it quietly.
        /// </summary>
        public void LoadJobInformation()
        {
            JobInfo jobInfo = this.SelectedJob;
            Computer computer = this.SelectedComputer;
            this.loadJobInfoThread = new Thread(delegate()
            {
                try
                {
                    try
                    {
                        computer.DownloadJobFromVault(jobInfo);
                    }
                    catch (Exception exception) when (!Aborting)
                    {
                        this.RaiseDownloadJobFromVaultFailed(DownloadJobFromVaultError.DownloadJobFailed, exception);
                        return;
                    }
                    if (this.JobDownloadCompleted != null)
                    {
                        this.JobDownloadCompleted(this, EventArgs.Empty);
                    }
                    if (this.ParentModel.WizType != WizardType.SelectJobToRestore)
                    {
                        this.LoadJob(jobInfo);
                    }
                }
                catch (Exception) when (Aborting)
                {
                }
                catch (Exception exception)
                {
                    this.RaiseLoadJobInfoFailed(jobInfo, LoadJobInfoError.LoadJobFailed, exception);
                }
            });
            this.loadJobInfoThread.IsBackground = true;
            this.loadJobInfoThread.Start();
        }

        /// <summary>
        /// Whether AbortLoadingJobInfoAsync aborts this thread; the agent's proxy may wrap the abort in another exception.
        /// </summary>
        private static bool Aborting
        {
            get { return (Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) != 0; }
        }

        private void LoadJob(JobInfo jobInfo)
        {
            LoadJobInfoError error = LoadJobInfoError.LoadJobFailed;
            try
            {
                this.Job = this.Agent.LoadJob(jobInfo.JobReference);
                error = LoadJobInfoError.LoadVaultFailed;
                this.Vault = this.Agent.LoadVault(this.Job.VaultReference);
                error = LoadJobInfoError.LoadSafesetsFailed;
                this.Safesets = this.Job.LoadSafesets();
                error = LoadJobInfoError.LoadJobFailed;
                this.RestoreOptions = this.Job.GetDefaultRestoreOptions();
            }
            catch (Exception exception) when (!Aborting)
            {
                this.RaiseLoadJobInfoFailed(jobInfo, error, exception);
                return;
            }
            // The pages after this one were built for the job loaded before, if any.
            this.ParentModel.ResetModels(this.ParentModel.ViewModels.Keys.Where(name => name != typeof(MountSelectJobViewModel).Name).ToArray());
            if (this.GetJobInfoCompleted != null)
            {
                this.GetJobInfoCompleted(this, EventArgs.Empty);
            }
        }

        private void RaiseLoadJobInfoFailed(JobInfo jobInfo, LoadJobInfoError error, Exception exception)
        {
            LogManager.Logger.Error(exception, "Loading job {0} failed.", jobInfo.Name);
            if (this.LoadJobInfoFailed != null)
            {
                this.LoadJobInfoFailed(error);
            }
        }

        private void RaiseDownloadJobFromVaultFailed(DownloadJobFromVaultError error, Exception exception)
        {
            LogManager.Logger.Error(exception, "Downloading job {0} from the vault failed: {1}", this.SelectedJob.Name, error);
            if (this.DownloadJobFromVaultFailed != null)
            {
                this.DownloadJobFromVaultFailed(error);
            }
        }

        public void AbortLoadingJobInfoAsync()
        {
            if (this.loadJobInfoThread != null && this.loadJobInfoThread.IsAlive)
            {
                this.loadJobInfoThread.Abort();
            }
        }
    }
}
