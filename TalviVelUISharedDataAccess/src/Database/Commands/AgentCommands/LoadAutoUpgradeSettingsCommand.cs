namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    using System;
    using System.Linq;

    using DataAccess.Database;
    using DataAccess.Linq;

    using TalviVel.Shared.AgentAPI.SOAP;

    /// <summary>
    /// A command to load agent auto upgrade settings
    /// </summary>
    public class LoadAutoUpgradeSettingsCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadAutoUpgradeSettingsCommand"/> class.
        /// </summary>
        public LoadAutoUpgradeSettingsCommand()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadAutoUpgradeSettingsCommand"/> class.
        /// </summary>
        /// <param name="databaseFactory">
        /// The database factory to get the data context.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Database factory can't be null
        /// </exception>
        public LoadAutoUpgradeSettingsCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Loads agent auto upgrade settings
        /// </summary>
        /// <param name="agentId">
        /// The agent unique identifier
        /// </param>
        /// <returns>
        /// The <see cref="AutoUpgradeSettings"/>.
        /// </returns>
        public virtual AutoUpgradeSettings Execute(Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                // SingleOrDefault throws if the agent has more than one AUTOMATIC_UPGRADE row, so
                // the key is expected to be unique per agent.
                var autoUpgradeFeature = dataContext.GetTable<FeatureOption>().SingleOrDefault(row => row.AgentId == agentId && row.Key == "AUTOMATIC_UPGRADE");
                // The comparison ignores case, so "true" and "True" both enable the feature; any
                // other value, or no row at all, falls through to the null return.
                if (autoUpgradeFeature != null && autoUpgradeFeature.Value.ToUpperInvariant() == "TRUE")
                {
                    // Single throws if no agent has this id, even though the feature row exists.
                    var agent = dataContext.GetTable<Agent>()
                        .Single(row => row.agentID == agentId);

                    // A null IsAutoUpgradeEnabled is reported as false.
                    return new AutoUpgradeSettings() { autoUpgrade = agent.IsAutoUpgradeEnabled ?? false };
                }

                // Null means the feature is off for the agent, which is not the same as settings
                // with autoUpgrade false.
                return null;
            }
        }
    }
}
