/*
 * Lists cache locations. UNDEFINED is -1, so an unset value is AGENT_DIRECTORY (0).
 */
namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    public enum FileLockManagerCacheLocation
    {
        UNDEFINED = -1,
        AGENT_DIRECTORY,
        DEFAULT_DIRECTORY
    }
}
