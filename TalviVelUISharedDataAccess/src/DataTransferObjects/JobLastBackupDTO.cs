/*
 * Public fields summarising a job's latest backup and its latest successful backup: times, sizes,
 * warning and error counts, and result text. Backup sizes are unsigned; originalSize is a signed
 * long.
 */
using System;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class JobLastBackupDto
    {
        public DateTime latestBackupTime;
        public ulong lastBackupSize;
        public long originalSize;
        public int lastWarningNumber;
        public int lastErrorNumber;
        public string jobResult;
        public ulong lastSuccessfulBackupSize;
        public DateTime lastSuccessfulBackupTime;
    }
}
