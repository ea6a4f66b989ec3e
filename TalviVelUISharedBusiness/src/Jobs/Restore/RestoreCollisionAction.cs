/*
 * Actions taken when an incoming restored item meets an existing one, explicitly numbered 0 to 4.
 */
namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    public enum RestoreCollisionAction
    {
        OVERWRITE_EXISTING = 0,
        PROMPT_OVERWRITE_EXISTING = 1,
        SKIP_INCOMING = 2,
        RENAME_INCOMING = 3,
        RENAME_EXISTING = 4
    }
}
