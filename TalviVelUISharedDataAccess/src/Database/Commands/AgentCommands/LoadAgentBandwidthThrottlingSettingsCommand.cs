namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    using System;
    using System.Linq;
    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
    using TalviVel.UI.Shared.DataAccess.Linq;

    /// <summary>
    /// A command to load agent bandwidth throttling settings.
    /// </summary>
    public class LoadAgentBandwidthThrottlingSettingsCommand : ILoadAgentBandwidthThrottlingSettingsCommand
    {
        /// <summary>
        /// The database factory.
        /// </summary>
        private readonly IDatabaseFactory databaseFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadAgentBandwidthThrottlingSettingsCommand"/> class.
        /// </summary>
        /// <param name="databaseFactory">
        /// The database factory to get the data context.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Database factory can't be null
        /// </exception>
        public LoadAgentBandwidthThrottlingSettingsCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Loads agent bandwidth throttling settings
        /// </summary>
        /// <param name="agentID">The agent unique identifier</param>
        /// <returns>
        /// The <see cref="AgentBandwidthThrottlingSettingsDto"/>.
        /// </returns>
        public AgentBandwidthThrottlingSettingsDto Execute(Guid agentID)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                // The two tables are joined on AgentSurrogateID and filtered by the agent's Guid.
                // An agent with no settings row, or an unknown Guid, yields null. More than one
                // settings row for the agent makes SingleOrDefault throw.
                return (from agent in dataContext.GetTable<Agent>()
                        from abt in dataContext.GetTable<AgentBandwidthThrottlingSetting>()
                        where abt.AgentSurrogateID == agent.AgentSurrogateID && agent.agentID == agentID
                        select new AgentBandwidthThrottlingSettingsDto
                        {
                            // id carries the surrogate key, not the agentID Guid passed in, and
                            // lastUpdatedOn is read from LastCacheUpdate.
                            id = abt.AgentSurrogateID,
                            daysOfWeek = abt.DaysOfWeek,
                            disabled = abt.Disabled,
                            startTime = abt.StartTime,
                            endTime = abt.EndTime,
                            maxBandwidth = abt.MaxBandwidth,
                            createdOn = abt.CreatedOn,
                            lastUpdatedOn = abt.LastCacheUpdate
                        }).SingleOrDefault();
            }
        }
    }
}
