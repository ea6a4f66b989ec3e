namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    /// <summary>
    /// Aggregated results of company agents upgrade status.
    /// </summary>
    public class CompanyAgentUpgradeStatistics
    {
        /// <summary>
        /// Gets or sets the count of upgraded agents.
        /// </summary>
        public int UpgradedAgentsCount { get; set; }

        /// <summary>
        /// Gets or sets the count of agents eligible for upgrade.
        /// </summary>
        public int AgentsEligibleForUpgradeCount { get; set; }

        /// <summary>
        /// Gets or sets the count of agents with Errors.
        /// </summary>
        public int AgentsWithErrorsCount { get; set; }
    }
}
