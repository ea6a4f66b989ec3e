/*
 * Public fields summarising a job's latest restore: its time, original size, warning and error
 * counts, and result text.
 */
using System;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class JobLastRestoreDto
    {
        public DateTime latestRestoreTime;
        public ulong originalSize;
        public int lastWarningNumber;
        public int lastErrorNumber;
        public string jobResult;
    }
}
