/*
 * Line reader for one job's log that reads its pages through a JobLogFilePageReader built from the
 * agent, the job reference and the log name.
 */
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Log.Reader
{
    internal class JobLogFileLineReader : AbstractLogFileLineReader
    {
        public JobLogFileLineReader(IAgentInternal agent, Jobs.JobReference jobReference, string logName)
            : base()
        {
            pageReader = new JobLogFilePageReader(agent, jobReference, logName);
        }
    }
}
