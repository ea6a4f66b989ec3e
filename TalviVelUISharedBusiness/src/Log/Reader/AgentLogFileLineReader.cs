/*
 * Line reader for an agent-level log that reads its pages through an AgentLogFilePageReader for
 * the given log name.
 */
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Log.Reader
{
    internal class AgentLogFileLineReader : AbstractLogFileLineReader
    {
        public AgentLogFileLineReader(IAgentInternal agent, string logName)
            : base()
        {
            pageReader = new AgentLogFilePageReader(agent, logName);
        }
    }
}
