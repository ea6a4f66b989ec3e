/*
 * Contract for taking, clearing and reverting to a saved snapshot of state.
 */
namespace TalviVel.UI.Shared.Business.Common
{
    public interface ISnapshotable
    {
        void TakeSnapshot();
        void ClearSnapshot();
        void RevertToSnapshot();
    }
}
