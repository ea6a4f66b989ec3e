using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.RepositoryAccess;

namespace TalviVel.UI.Shared.Business.Repositories
{
    /// <summary>
    /// Class for dealing with agent upgrade event repository.
    /// </summary>
    public class AgentUpgradeEventRepository : IAgentUpgradeEventRepository
    {
        /// <summary>
        /// The access to the database.
        /// </summary>
        private readonly IDatabaseAgentUpgradeEventRepositoryAccess repositoryAccess;

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentUpgradeEventRepository" /> class.
        /// </summary>
        /// <param name="repositoryAccess">The repository access.</param>
        public AgentUpgradeEventRepository(
            IDatabaseAgentUpgradeEventRepositoryAccess repositoryAccess)
        {
            // Fails at construction rather than on the first query, so a missing registration
            // shows up when the container resolves this class.
            if (repositoryAccess == null)
            {
                throw new ArgumentNullException(nameof(repositoryAccess));
            }

            this.repositoryAccess = repositoryAccess;
        }

        /// <summary>
        /// Gets the successful (or failed) agent upgrade events for the input companyIds.
        /// </summary>
        /// <param name="companyIds">The input company ids.</param>
        /// <param name="afterDate">Only get events after date.</param>
        /// <returns>A list of agent upgrade events (e.g. successful upgrades) for these companies.</returns>
        public ReadOnlyCollection<AgentUpgradeEventDto> GetAgentUpgradeEvents(IList<Guid> companyIds, DateTimeOffset afterDate)
        {
            try
            {
                return new ReadOnlyCollection<AgentUpgradeEventDto>(this.repositoryAccess.GetAgentUpgradeEvents(companyIds, afterDate));
            }
            catch (Exception ex)
            {
                // Every failure, including argument errors from the access layer, reaches callers
                // as one business exception with the original kept as the inner exception.
                throw new AgentUpgradeEventBusinessException(AgentUpgradeEventBusinessException.ReasonType.GetAgentUpgradeEventsFailed, ex);
            }
        }
    }
}
