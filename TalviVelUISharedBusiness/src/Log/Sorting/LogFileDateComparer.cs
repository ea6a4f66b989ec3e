/*
 * Non-generic comparer that orders log files by Date, earliest first. Both arguments must be
 * AbstractLogFile, or the cast throws.
 */
using System;
using System.Collections;

namespace TalviVel.UI.Shared.Business.Log.Sorting
{
    public class LogFileDateComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            AbstractLogFile log1, log2;
            log1 = ((AbstractLogFile)x);
            log2 = ((AbstractLogFile)y);

            return DateTime.Compare(log1.Date, log2.Date);
        }
    }
}
