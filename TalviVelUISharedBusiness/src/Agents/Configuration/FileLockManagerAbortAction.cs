/*
 * Lists file lock abort actions. UNDEFINED is -1, so an unset value is LOG_AND_CONTINUE (0).
 */
namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    public enum FileLockManagerAbortAction
    {
        UNDEFINED = -1,
        LOG_AND_CONTINUE,
        LOG_AND_ABORT
    }
}
