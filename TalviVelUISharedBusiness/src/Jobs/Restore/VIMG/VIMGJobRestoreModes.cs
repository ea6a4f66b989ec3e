/*
 * Restore modes. UNDEFINED is -1, so an unset value is VOLUME (0).
 */
namespace TalviVel.UI.Shared.Business.Jobs.Restore.VIMG
{
    public enum VIMGJobRestoreModes
    {
        UNDEFINED = -1,
        VOLUME = 0,
        MOUNT
    }
}
