/*
 * Lists process mode codes; the numeric values are fixed and not sequential.
 */
namespace TalviVel.WinCC.Bridge
{
    public enum ProcessMode
    {
        VSMP_PROG_BACKUP = 0,
        VSMP_PROG_RESTORE = 1,
        VSMP_PROG_MOUNT = 21,
        VSMP_PROG_OTHER = 255,
    }
}
