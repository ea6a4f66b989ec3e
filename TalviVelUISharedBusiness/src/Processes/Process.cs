using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Processes
{
    /// <summary>
    /// A process running on the agent, such as a backup or a restore, with its last known
    /// progress.
    /// </summary>
    public class Process : BusinessObject
    {
        /// <summary>
        /// What the process does, as the agent names it.
        /// </summary>
        public enum ProcessCommandType
        {
            UNDEFINED = -1,
            BACKUP,
            RESTORE,
            MOUNT,
            SYNC,
            SELECTION_SCAN,
            MAPI_VERIFY,
            RVMR_MOUNT
        }

        private readonly IAgent agent;
        private readonly int processId;
        private string jobName;
        private readonly ProcessCommandType command;
        private readonly JobType jobType;
        private Progress progress;

        internal Process(TalviVel.Shared.AgentAPI.SOAP.Process process, IAgentInternal agent, JobType jobType)
        {
            if (process == null)
            {
                throw new ArgumentNullException("process");
            }

            this.agent = agent;
            this.processId = process.processId;
            this.jobName = process.jobName;
            // A command this version does not know becomes UNDEFINED rather than throwing.
            this.command = EnumParser.Parse(process.command, ProcessCommandType.UNDEFINED);
            this.jobType = jobType;
            if (process.progress != null)
            {
                this.progress = new Progress(process.progress);
            }
        }

        /// <summary>
        /// A process known only by its id; LoadProgress reads its state from the agent.
        /// </summary>
        public Process(int processId, IAgent agent)
        {
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            this.processId = processId;
            this.agent = agent;
        }

        public int ProcessId
        {
            get { return this.processId; }
        }

        public string JobName
        {
            get { return this.jobName; }
            set
            {
                this.jobName = value;
                this.NotifyPropertyChanged("JobName");
            }
        }

        public ProcessCommandType Command
        {
            get { return this.command; }
        }

        public JobType JobType
        {
            get { return this.jobType; }
        }

        /// <summary>
        /// Null until the agent has reported progress.
        /// </summary>
        public Progress Progress
        {
            get { return this.progress; }
        }

        public void LoadProgress()
        {
            this.progress = this.agent.LoadProgress(this.processId);
            this.NotifyPropertyChanged("Progress");
        }
    }
}
