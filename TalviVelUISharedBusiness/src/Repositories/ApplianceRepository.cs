using System;

using TalviVel.UI.Shared.Business.Appliances;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects.Appliance;
using TalviVel.UI.Shared.DataAccess.RepositoryAccess;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Repositories
{
    /// <summary>
    /// Class for dealing with appliance repository.
    /// </summary>
    public class ApplianceRepository : IApplianceRepository
    {
        /// <summary>
        /// The access to the database.
        /// </summary>
        private IApplianceRepositoryAccess repositoryAccess;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplianceRepository" /> class.
        /// </summary>
        /// <param name="repositoryAccess">The repository access.</param>
        public ApplianceRepository(
            IApplianceRepositoryAccess repositoryAccess)
        {
            // Fails at construction rather than on the first call, so a missing access object is
            // caught early.
            if (repositoryAccess == null)
            {
                throw new ArgumentNullException("repositoryAccess");
            }

            this.repositoryAccess = repositoryAccess;
        }

        /// <summary>
        /// Stores the safeset replication status.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <exception cref="TalviVel.UI.Shared.Business.Appliances.ApplianceBusinessException"></exception>
        public void StoreSafesetReplicationStatus(SafesetReplicationStatus status)
        {
            try
            {
                this.repositoryAccess.StoreSafesetReplicationStatus(status);
            }
            catch (Exception ex)
            {
                // Any data layer failure is rethrown as one business reason, with the original
                // kept as the inner exception.
                throw new ApplianceBusinessException(ApplianceBusinessException.ReasonType.StoreSafesetReplicationStatusFailed, ex);
            }
        }


    }
}
