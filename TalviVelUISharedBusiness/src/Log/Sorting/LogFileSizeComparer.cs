/*
 * Orders log files by Size.OriginalSize, smallest first, returning -1, 0 or 1, with equal sizes
 * giving 0. Both arguments must be AbstractLogFile, or the cast throws.
 */
using System.Collections;

namespace TalviVel.UI.Shared.Business.Log.Sorting
{
    public class LogFileSizeComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            AbstractLogFile log1, log2;
            log1 = ((AbstractLogFile)x);
            log2 = ((AbstractLogFile)y);

            if (log1.Size.OriginalSize == log2.Size.OriginalSize)
            {
                return 0;
            }
            if (log1.Size.OriginalSize > log2.Size.OriginalSize)
            {
                return 1;
            }
            return -1;
        }
    }
}
