namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    /// <summary>
    /// Default starts at 1, so IntraDaily is 2 and no member has the value 0.
    /// </summary>
    public enum AgentRetentionType
    {
        /// <summary>
        ///     Default retention. Combines all scheduled jobs for daily, weekly, monthly retentions.
        /// </summary>
        Default = 1,

        /// <summary>
        ///     Intra-Daily retention. Combines all 'Once Every' scheduled jobs.
        /// </summary>
        IntraDaily
    }
}
