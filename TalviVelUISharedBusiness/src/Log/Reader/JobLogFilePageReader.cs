/*
 * Fetches log pages for one job by passing the job's id together with the log name to the agent. A
 * BamsException from either call becomes a LogBusinessException with reason FailedToLoadLog, with
 * the original exception kept as the inner exception.
 */
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.Business.Log.Reader
{
    internal class JobLogFilePageReader : AbstractLogFilePageReader
    {
        /// <summary>
        /// Set once in the constructor. A null reference is rejected there, after the base
        /// constructor has already checked the agent and the log name.
        /// </summary>
        private JobReference jobReference;

        internal JobLogFilePageReader(IAgentInternal agent, JobReference jobReference, string logName)
            : base(agent, logName)
        {
            if (jobReference == null)
                throw new System.ArgumentNullException("jobReference");

            this.jobReference = jobReference;
        }

        protected override LogPage GetLogPage(LogBrowseInfo logBrowseInfo)
        {
            try
            {
                return agent.GetLogPage(jobReference.JobId, logName, logBrowseInfo);
            }
            catch (BamsException bamsException)
            {
                throw new LogBusinessException(LogBusinessException.ReasonType.FailedToLoadLog, bamsException);
            }
        }
        protected override FilteredLogPage GetFilteredLogPage(FilteredLogBrowseInfo logBrowseInfo)
        {
            try
            {
                return agent.GetFilteredLogPage(jobReference.JobId, logName, logBrowseInfo);
            }
            catch (BamsException bamsException)
            {
                throw new LogBusinessException(LogBusinessException.ReasonType.FailedToLoadLog, bamsException);
            }
        }
    }
}
