using System;

namespace TalviVel.UI.Shared.Business.Jobs.Processing {
    /// <summary>
    /// Wraps the backup type of a backup or schedule; a type the enum does not know keeps its
    /// original string and a null parsed value.
    /// </summary>
    [Serializable]
    public class BackupType : EnumeratedType {
        public static readonly BackupType Undefined = new BackupType(TalviVel.Shared.Constants.BackupType.Undefined);
        public static readonly BackupType Full = new BackupType(TalviVel.Shared.Constants.BackupType.Full);
        public static readonly BackupType Incremental = new BackupType(TalviVel.Shared.Constants.BackupType.Incremental);
        public static readonly BackupType Transaction_Log = new BackupType(TalviVel.Shared.Constants.BackupType.Transaction_Log);

        public BackupType(TalviVel.Shared.Constants.BackupType backupType) :
            base(backupType, backupType.ToString()) {
        }

        public BackupType(string value) :
            base(GetBackupTypeFromString(value), value) {
        }

        static private object GetBackupTypeFromString(string value) {
            try {
                return (TalviVel.Shared.Constants.BackupType)Enum.Parse(typeof(TalviVel.Shared.Constants.BackupType), value);
            } catch {
                return null;
            }
        }
    }
}
