/*
 * Reads a log in pages of PageSize entries under a filter level and a fixed format. Callers move
 * to the first, next, previous or last page, or to a given page number, and each call returns that
 * page's strings. EstimatedPages and MorePages report how far reading has gone.
 */
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Log;

namespace TalviVel.UI.Shared.Business.Log.Reader
{
    public interface ILogFilePageReader
    {
        uint PageSize { get; set; }
        uint PageNumber { get; set; }
        LogFilterType FilterLevel { get; set; }

        LogFormatType FormatType { get; }

        int EstimatedPages { get; }

        bool MorePages { get; }

        List<string> GetFirstPage();

        List<string> GetNextPage();

        List<string> GetPreviousPage();

        List<string> GetPage(uint pageNumber);

        List<string> GetLastPage();
    }
}
