namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Enum for status search
    /// </summary>
    public enum AgentStatusFilter
    {
        /// <summary>
        /// Offline status
        /// </summary>
        Offline,

        /// <summary>
        /// Online status
        /// </summary>
        Online
    }
}
