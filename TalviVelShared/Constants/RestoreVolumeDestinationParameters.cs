namespace TalviVel.Shared.Constants
{
    public enum RestoreVolumeDestinationParameters
    {
        DESTINATION_DISPLAY_NAME,
        DESTINATION_NAME,
        DESTINATION_SIZE,
        DESTINATION_VOLUME_ID,
        DestinationNotAvailableReason
    }
}
