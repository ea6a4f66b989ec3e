/*
 * Orders log files by Name without regard to case, so "a.log" and "A.LOG" compare equal. Both
 * arguments must be AbstractLogFile.
 */
using System;
using System.Collections;

namespace TalviVel.UI.Shared.Business.Log.Sorting
{
    public class LogFileNameComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            AbstractLogFile log1, log2;
            log1 = ((AbstractLogFile)x);
            log2 = ((AbstractLogFile)y);

            return String.Compare(log1.Name, log2.Name, true);
        }
    }
}
