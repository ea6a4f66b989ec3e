namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Indicates the verbosity for the agent list
    /// </summary>
    public enum AgentListVerbosity
    {
        /// <summary>
        /// Indicates that the agent list should only contain Header and Agent ID
        /// </summary>
        HeaderOnly,

        /// <summary>
        /// Indicates that the agent list should only contain Header, Agent ID and Computer Name
        /// </summary>
        Normal,

        /// <summary>
        /// Indicates that the agent list should contain Header, Agent ID, Computer Name, and Company Name
        /// </summary>
        WithCompanyName
    }
}
