/*
 * SQL job restore modes. UNDEFINED is -1, so an unset value is SQL (0).
 */
namespace TalviVel.UI.Shared.Business.Jobs.Restore.SQL
{
    public enum SQLJobRestoreModes
    {
        UNDEFINED = -1,
        SQL = 0,
        FILE,
        MOUNT
    }
}
