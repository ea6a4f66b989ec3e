/*
 * Log truncation choices, serializable. Undefined is 3, so an unset value is LogTruncation (0).
 */
using System;

namespace TalviVel.UI.Shared.Business.Jobs.AppAware
{
    [Serializable]
    public enum LogTruncationMode
    {
        LogTruncation,
        CopyOnlyBackUp,
        CrashConsistent,
        Undefined
    }
}
