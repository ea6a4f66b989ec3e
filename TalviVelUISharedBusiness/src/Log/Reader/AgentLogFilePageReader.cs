/*
 * Fetches agent-level log pages by log name. Any BamsException from the agent becomes a
 * LogBusinessException with reason FailedToLoadLog, with the original exception kept as the inner
 * exception.
 */
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.Business.Log.Reader
{
    internal class AgentLogFilePageReader : AbstractLogFilePageReader
    {
        internal AgentLogFilePageReader(IAgentInternal agent, string logName)
            : base(agent, logName)
        {
        }

        protected override LogPage GetLogPage(LogBrowseInfo logBrowseInfo)
        {
            try
            {
                return agent.GetLogPage(logName, logBrowseInfo);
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
                // An empty string goes in the first argument, where the job reader passes a job
                // id.
                return agent.GetFilteredLogPage("", logName, logBrowseInfo);
            }
            catch (BamsException bamsException)
            {
                throw new LogBusinessException(LogBusinessException.ReasonType.FailedToLoadLog, bamsException);
            }
        }
    }
}
