namespace TalviVel.Shared.Constants
{
    public enum NotificationCallType
    {
        ForceDatasetRefresh,
        ForceSnapshotDatasetRefresh
    }
}
