using System;
using System.Data.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.DataAccess.Mappers;
using TalviVel.UI.Shared.Utility.Mapper;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    /// <summary>
    /// Provides functionality for saving AgentAutoUpgradeEvent objects to the database.
    /// </summary>
    internal class SaveAgentUpgradeEventCommand : ISaveAgentUpgradeEventCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        private readonly IMapper<bans.AutoUpgradeEvent, AgentUpgradeEvent> bansAutoUpgradeEventToAgentUpgradeEventMapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveAgentUpgradeEventCommand"/> class.
        /// </summary>
        /// <param name="databaseFactory">The database factory.</param>
        public SaveAgentUpgradeEventCommand(IDatabaseFactory databaseFactory)
        {
            // No null check here, unlike the other commands; a null factory only fails when
            // Execute runs.
            this.databaseFactory = databaseFactory;
            // The mapper is resolved once per command instance from the shared factory.
            this.bansAutoUpgradeEventToAgentUpgradeEventMapper =
                MapperFactory.Instance.Get<bans.AutoUpgradeEvent, AgentUpgradeEvent>();
        }

        /// <summary>
        /// Saves the specified AgentAutoUpgradeEvent to the database.
        /// </summary>
        /// <param name="bansAutoUpgradeEvent">The AgentAutoUpgradeEvent object to be saved to the database.</param>
        /// <returns>The surrogate ID the recently save AgentAutoUpgradeEvent to the database.</returns>
        public Guid Execute(bans.AutoUpgradeEvent bansAutoUpgradeEvent)
        {
            using (var ctx = this.databaseFactory.GetDataContext())
            {
                DataContext dbContext = ctx.DataContext;

                AgentUpgradeEvent agentUpgradeEvent = this.bansAutoUpgradeEventToAgentUpgradeEventMapper.Map(bansAutoUpgradeEvent);

                ctx.GetTableForModification<AgentUpgradeEvent>().InsertOnSubmit(agentUpgradeEvent);
                dbContext.SubmitChanges();

                // The id is read after SubmitChanges, so it is whatever value the row holds once
                // the insert completes.
                return agentUpgradeEvent.AgentUpgradeEventId;
            }
        }
    }
}
