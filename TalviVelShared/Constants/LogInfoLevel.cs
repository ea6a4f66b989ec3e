namespace TalviVel.Shared.Constants
{
    public enum LogInfoLevel
    {
        ALL,
        AgentCommonQueue,
        AgentDriverAbove,
        AgentDriverBelow
    }
}
