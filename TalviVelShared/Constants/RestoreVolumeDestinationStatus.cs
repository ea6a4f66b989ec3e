namespace TalviVel.Shared.Constants
{
    public enum RestoreVolumeDestinationStatus
    {

    }
}
