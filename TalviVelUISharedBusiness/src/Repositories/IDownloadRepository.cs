/*
 * Tracks a download service by id: register it, send alive messages, or set it inactive.
 */
using System;

namespace TalviVel.UI.Shared.Business.Repositories
{
    public interface IDownloadRepository
    {
        void SetDownloadServiceToInactive(Guid serviceId);
        void RegisterDownloadService(Guid serviceId);
        void SendAliveMessage(Guid serviceId);
    }
}
