/*
 * Declares one operation that stores a SafesetReplicationStatus and returns nothing.
 */
using TalviVel.UI.Shared.DataAccess.DataTransferObjects.Appliance;

namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
    public interface IApplianceRepositoryAccess
    {
        void StoreSafesetReplicationStatus(SafesetReplicationStatus status);
    }
}
