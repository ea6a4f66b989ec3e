/*
 * Holds the description, IP address, agent port and direct console mode string used to reach an
 * agent.
 */
namespace TalviVel.UI.Shared.Business.Agents
{
    public class AgentConnectionInfo
    {
        public string Description { get; set; }
        public string IPAddress { get; set; }

        public int AgentPort { get; set; }

        public string DirectConsoleMode { get; set; }
    }
}
