namespace TalviVel.Shared.Constants
{
    public enum VolumeType
    {
        ClusterSharedVolume,
        LocalVolume
    }
}
