/*
 * Stores a safeset replication status record from the data access layer.
 */
namespace TalviVel.UI.Shared.Business.Repositories
{
    public interface IApplianceRepository
    {
        void StoreSafesetReplicationStatus(DataAccess.DataTransferObjects.Appliance.SafesetReplicationStatus status);
    }
}
