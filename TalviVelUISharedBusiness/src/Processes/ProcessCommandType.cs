/*
 * Process command kinds with explicit values, from Backup (0) to Other (3).
 */
namespace TalviVel.UI.Shared.Business.Processes
{
    public enum ProcessCommandType
    {
        Backup = 0,
        Restore = 1,
        Mount = 2,
        Other = 3,
    }
}
