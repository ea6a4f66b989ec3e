using TalviVel.UI.Shared.Business.Log;

namespace TalviVel.UI.Shared.Business.Log.Reader
{
    /// <summary>
    /// Reads the log line by line, with paging state alongside.
    /// </summary>
    public interface ILogFileLineReader
    {
        uint PageSize { get; set; }
        uint PageNumber { get; set; }
        int EstimatedPages { get; }
        bool MorePages { get; }

        /// <summary>
        /// Reads a line of data from the log file reader. If the log file to read has nothing
        /// more to read, null is returned.
        /// </summary>
        /// <returns>A line of data from the log file if more data exists, otherwise null.</returns>
        string ReadLine();

        /// <summary>
        /// Returns only lines at the given filter level.
        /// </summary>
        string ReadLineFiltered(LogFilterType filterlevel);
    }
}
