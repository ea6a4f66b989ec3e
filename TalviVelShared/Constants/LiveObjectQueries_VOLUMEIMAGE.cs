namespace TalviVel.Shared.Constants
{
    public enum LiveObjectQueries_VOLUMEIMAGE
    {
        AVAILABLE_DRIVE_LETTERS,
        AVAILABLE_RESTORE_VOLUMES
    }
}
