/*
 * Tells LoadAgentInfos whether its id names a company, user or agent.
 */
namespace TalviVel.UI.Shared.DataAccess
{
    public enum AgentInfoFilter
    {
        Company,

        User,

        Agent
    }
}
