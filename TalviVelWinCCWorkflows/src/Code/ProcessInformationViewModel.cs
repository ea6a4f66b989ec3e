using System;
using System.Threading;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Progress of one agent process, read from the agent every second while the process is
    /// alive, and the request to stop it.
    /// </summary>
    public class ProcessInformationViewModel : ViewModelBase
    {
        private IAgent agent;
        private int processId;
        private Thread monitorThread;

        public ProcessInformationViewModel(IAgent agent, int processId)
        {
            this.agent = agent;
            this.processId = processId;
            this.IsAlive = true;
        }

        public bool IsAlive { get; private set; }

        public string StatusMessage { get; private set; }

        public string SharePaths { get; private set; }

        public void StartMonitoring()
        {
            this.monitorThread = new Thread(delegate()
            {
                try
                {
                    while (this.IsAlive)
                    {
                        Progress progress = this.agent.LoadProgress(this.processId);
                        this.IsAlive = progress.IsAlive;
                        this.StatusMessage = progress.StatusMessage;
                        this.SharePaths = progress.SharePathList == null ? null : string.Join(Environment.NewLine, progress.SharePathList);
                        this.OnPropertyChanged("StatusMessage");
                        this.OnPropertyChanged("SharePaths");
                        this.OnPropertyChanged("IsAlive");
                        Thread.Sleep(1000);
                    }
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception exception)
                {
                    LogManager.Logger.Error(exception, "Loading the progress of process {0} failed.", this.processId);
                    this.IsAlive = false;
                    this.StatusMessage = Messages.ShareNotAvailable_NoStatus;
                    this.OnPropertyChanged("StatusMessage");
                    this.OnPropertyChanged("IsAlive");
                }
            });
            this.monitorThread.IsBackground = true;
            this.monitorThread.Start();
        }

        public void StopMonitoring()
        {
            if (this.monitorThread != null && this.monitorThread.IsAlive)
            {
                this.monitorThread.Abort();
            }
        }

        /// <summary>
        /// True when the agent stopped the process.
        /// </summary>
        public bool StopProcess()
        {
            try
            {
                return ((IAgentInternal)this.agent).StopRunningProcess(new Process(this.processId, this.agent));
            }
            catch (Exception exception)
            {
                LogManager.Logger.Error(exception, "Stopping process {0} failed.", this.processId);
                return false;
            }
        }
    }
}
