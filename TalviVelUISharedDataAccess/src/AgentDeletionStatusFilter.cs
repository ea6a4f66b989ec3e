namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Enum for agent deletion status search
    /// </summary>
    public enum AgentDeletionStatusFilter
    {
        /// <summary>
        /// Not deleted
        /// </summary>
        NotDeleted,

        /// <summary>
        /// Deleted
        /// </summary>
        Deleted
    }
}
