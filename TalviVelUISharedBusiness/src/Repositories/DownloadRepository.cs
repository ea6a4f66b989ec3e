/*
 * Keeps a download repository access object that cannot be null. The service methods shown have
 * empty bodies, so calling them has no effect and never uses that object.
 */
using System;
using TalviVel.UI.Shared.DataAccess.RepositoryAccess;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Repositories;

namespace TalviVel.UI.Shared.Business.Repositories
{
    public class DownloadRepository : IDownloadRepository
    {
        /// <summary>
        /// Typed as the concrete database class rather than an interface, so the constructor needs
        /// an instance of that class.
        /// </summary>
        private DatabaseDownloadRepositoryAccess repositoryAccess;

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadRepository" /> class.
        /// </summary>
        /// <param name="repositoryAccess">The repository access.</param>
        public DownloadRepository(DatabaseDownloadRepositoryAccess repositoryAccess)
        {
            if (repositoryAccess == null)
            {
                throw new ArgumentNullException("repositoryAccess");
            }

            this.repositoryAccess = repositoryAccess;
        }

        /// <summary>
        /// Returns at once for any service id, including Guid.Empty.
        /// </summary>
        public void SetDownloadServiceToInactive(Guid serviceId)
        {
        }

        public void RegisterDownloadService(Guid serviceId)
        {
        }

        public void SendAliveMessage(Guid serviceId)
        {
        }
    }
}
