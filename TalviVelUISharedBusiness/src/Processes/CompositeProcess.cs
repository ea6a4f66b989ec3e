/*
 * Builds a tree of process wrappers from an agent's composite SOAP process. The constructor copies
 * the shared process fields into a plain SOAP process for the base class and wraps any job status.
 * It then recurses into each child, so every node in the tree shares the same agent and job type.
 */
using System.Linq;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Processes
{
    public class CompositeProcess : Process
    {
        private CompositeProcess[] childItems;

        private JobStatus jobStatus;
        public CompositeProcess[] ChildItems
        {
            get { return this.childItems; }
            set { this.childItems = value; }
        }

        public JobStatus JobStatus
        {
            get { return this.jobStatus; }

            set { this.jobStatus = value; }
        }

        internal CompositeProcess(TalviVel.Shared.AgentAPI.SOAP.CompositeProcess process, IAgentInternal agent, JobType jobType):
            base(new TalviVel.Shared.AgentAPI.SOAP.Process
                     {
                         command = process.command,
                         customInfo = process.customInfo,
                         jobId = process.jobId,
                         jobName = process.jobName,
                         processId = process.processId,
                         progress = process.progress,
                         registered = process.registered
                     }, agent, jobType)
        {
            // Without a job status on the source, JobStatus stays null.
            if (process.jobStatus != null)
            {
                // This writes the empty-GUID string back into the caller's SOAP object before
                // wrapping it, so the input object is changed as a side effect.
                if(string.IsNullOrEmpty(process.jobStatus.jobId))
                {
                    process.jobStatus.jobId = System.Guid.Empty.ToString();
                }

                JobStatus = new JobStatus(process.jobStatus);
            }
            // Starting from an empty array means ChildItems is not null after construction, even
            // when the source has no children.
            ChildItems = new CompositeProcess[0];
            if (process.childItems != null)
            {
                ChildItems = process.childItems.Select(p => new CompositeProcess(p, agent, jobType)).ToArray();
            }
        }
    }
}
