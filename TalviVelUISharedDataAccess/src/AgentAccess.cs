namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Whether a user may reach an agent.
    /// </summary>
    public enum AgentAccess
    {
        Denied,
        Granted
    }
}
