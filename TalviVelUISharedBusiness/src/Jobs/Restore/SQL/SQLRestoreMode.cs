using System;

namespace TalviVel.UI.Shared.Business.Jobs.Restore.SQL
{
    /// <summary>
    /// How the databases of a SQL Server safeset are restored: into the server, as files, or
    /// shared (mounted) for the server to attach.
    /// </summary>
    [Serializable]
    public class SQLRestoreMode : EnumeratedType
    {
        public static readonly SQLRestoreMode SQL = new SQLRestoreMode(SQLJobRestoreModes.SQL);
        public static readonly SQLRestoreMode FILE = new SQLRestoreMode(SQLJobRestoreModes.FILE);
        public static readonly SQLRestoreMode MOUNT = new SQLRestoreMode(SQLJobRestoreModes.MOUNT);

        private SQLRestoreMode(SQLJobRestoreModes mode)
            : base(mode, mode.ToString())
        {
        }
    }
}
