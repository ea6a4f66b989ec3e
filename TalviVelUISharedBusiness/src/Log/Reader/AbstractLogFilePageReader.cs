/*
 * Fetches one page of an agent or job log at a time and tracks the paging state: current page
 * number, whether more pages follow, the estimated page count and the text format. Each request
 * goes one of two ways. Agents that support log filtering get a FilteredLogBrowseInfo with a
 * filter type and context lines, and return separate lines. Other agents get a LogBrowseInfo
 * asking for all levels and return one block of text; on that path any filter level other than
 * None is rejected. Subclasses supply only the two abstract fetch calls, and every returned page
 * refreshes the state fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Log.Reader
{
    internal abstract class AbstractLogFilePageReader : ILogFilePageReader
    {
        /// <summary>
        /// This is the size of a page, in number of lines.
        /// </summary>
        protected uint pageSize = 100;
        /// <summary>
        /// The number of lines above each line that matches the search criteria that are included in the result.
        /// </summary>
        private uint linesBefore = 2;
        /// <summary>
        /// The number of lines below each line that matches the search criteria that are included in the result.
        /// </summary>
        private uint linesAfter = 2;

        /// <summary>
        /// Checked for null in the constructor, and asked on every page request whether it supports
        /// log filtering.
        /// </summary>
        internal IAgentInternal agent;

        /// <summary>Name of the log that I am browsing</summary>
        protected string logName;

        /// <summary>Page number that I am browsing</summary>
        protected uint pageNumber;

        /// <summary>Tell me if there are more pages.</summary>
        protected bool morePages;

        /// <summary>Estimated number of pages.</summary>
        protected int estimatedPages;

        internal AbstractLogFilePageReader(IAgentInternal agent, string logName)
        {
            if (agent == null)
                throw new ArgumentNullException("agent");

            if (logName == null)
                throw new ArgumentNullException("logName");

            this.agent = agent;
            this.logName = logName;
            // Zero means no page has been read yet, so the first next-page request asks for page
            // 1. morePages stays true until a page says otherwise.
            pageNumber = 0;
            morePages = true;
            estimatedPages = 0;
        }

        public LogFilterType FilterLevel { get; set; }
        /// <summary>
        /// Set from each fetched page: parsed through EnumParser from the filtered page's format
        /// string, or always TEXT on the unfiltered path.
        /// </summary>
        public LogFormatType FormatType { get; private set; }

        public uint PageSize
        {
            get
            {
                return pageSize;
            }
            set
            {
                pageSize = value;
            }
        }

        public uint PageNumber
        {
            get
            {
                return pageNumber;
            }
            set
            {
                pageNumber = value;
            }
        }
        public int EstimatedPages
        {
            get
            {
                return estimatedPages;
            }
        }

        public bool MorePages
        {
            get { return morePages; }
        }

        public List<string> GetFirstPage()
        {
            return GetPage(1);
        }
        /// <summary>
        /// Based on the last page number stored. From the initial 0, this fetches page 1.
        /// </summary>
        public List<string> GetNextPage()
        {
            uint tempPageNumber = pageNumber + 1;
            return GetPage(tempPageNumber);
        }
        public List<string> GetPreviousPage()
        {
            // Never goes below page 1: from page 5 it asks for 4, and from 1 or 0 it asks for 1.
            uint tempPageNumber = pageNumber > 1 ? pageNumber - 1 : 1;
            return GetPage(tempPageNumber);
        }

        /// <summary>
        /// Stores the page number before sending the request, so the stored number changes even if
        /// the fetch throws. On the unfiltered path, a FilterLevel other than None throws
        /// FilteringNotSupported before any request is sent.
        /// </summary>
        public List<string> GetPage(uint pageNumber)
        {
            if (agent.AgentFeatures.SupportsLogFiltering)
            {
                var filteredLogPage = GetFilteredLogPage(pageNumber);
                return ParseLogPage(filteredLogPage.lines);
            }
            else
            {
                ValidateFilterLevel();
                var logPage = GetLogPage(pageNumber);
                return ParseLogPage(logPage.text);
            }
        }

        /// <summary>
        /// Sends page 0 with the LAST_PAGE load type, because the last page number is not known
        /// yet. The page number, estimate and more flag are then taken from the reply.
        /// </summary>
        public List<string> GetLastPage()
        {
            if (agent.AgentFeatures.SupportsLogFiltering)
            {
                var filteredLogBrowseInfo = GetFilteredLogBrowseInfoForLastPage();
                var filteredLogPage = GetFilteredLogPage(filteredLogBrowseInfo);

                pageNumber = filteredLogPage.current;
                estimatedPages = (int)filteredLogPage.estimate;
                morePages = filteredLogPage.more;

                FormatType = EnumParser.Parse(filteredLogPage.format, LogFormatType.TEXT);

                return ParseLogPage(filteredLogPage.lines);
            }
            else
            {
                ValidateFilterLevel();

                var logBrowseInfo = GetLogBrowseInfoForLastPage();
                var logPage = GetLogPage(logBrowseInfo);

                pageNumber = logPage.current;
                estimatedPages = (int)logPage.estimate;
                morePages = logPage.more;

                FormatType = LogFormatType.TEXT;

                return ParseLogPage(logPage.text);
            }
        }

        /// <summary>
        /// Subclass hooks that make the actual agent call for one page.
        /// </summary>
        protected abstract LogPage GetLogPage(LogBrowseInfo logBrowseInfo);
        protected abstract FilteredLogPage GetFilteredLogPage(FilteredLogBrowseInfo logBrowseInfo);

        private LogPage GetLogPage(uint pageNumber)
        {
            this.pageNumber = pageNumber;

            LogBrowseInfo logBrowseInfo = GetLogBrowseInfo(pageNumber);
            LogPage logPage = GetLogPage(logBrowseInfo);

            estimatedPages = (int)logPage.estimate;
            morePages = logPage.more;

            FormatType = LogFormatType.TEXT;

            return logPage;
        }

        private FilteredLogPage GetFilteredLogPage(uint pageNumber)
        {
            this.pageNumber = pageNumber;

            FilteredLogBrowseInfo filteredLogBrowseInfo = GetFilteredLogBrowse(pageNumber);
            FilteredLogPage filteredLogPage = GetFilteredLogPage(filteredLogBrowseInfo);

            estimatedPages = (int)filteredLogPage.estimate;
            morePages = filteredLogPage.more;

            FormatType = EnumParser.Parse(filteredLogPage.format, LogFormatType.TEXT);

            return filteredLogPage;
        }

        /// <summary>
        /// Page 1 is sent as FIRST_PAGE. Any other number, including an earlier page from
        /// GetPreviousPage, is sent as NEXT_PAGE with that page number. All levels are requested
        /// with no search text, because this path applies no filtering.
        /// </summary>
        private LogBrowseInfo GetLogBrowseInfo(uint pageNumber)
        {
            var logBrowseInfo = new LogBrowseInfo();

            if (pageNumber == 1)
            {
                logBrowseInfo.LoadType = BrowseLoadType.FIRST_PAGE;
            }
            else
            {
                logBrowseInfo.LoadType = BrowseLoadType.NEXT_PAGE;
            }

            logBrowseInfo.pageSize = pageSize;
            logBrowseInfo.page = pageNumber;
            logBrowseInfo.FilterLevel = TalviVel.Shared.Constants.LogInfoLevel.ALL;
            logBrowseInfo.searchText = null;

            return logBrowseInfo;
        }

        /// <summary>
        /// Uses the same load-type rule as GetLogBrowseInfo. The load type and the FilterLevel,
        /// mapped through ToBamsLogFilterType, are sent as strings, together with the context line
        /// counts.
        /// </summary>
        private FilteredLogBrowseInfo GetFilteredLogBrowse(uint pageNumber)
        {
            var logBrowseInfo = new FilteredLogBrowseInfo();

            if (pageNumber == 1)
            {
                logBrowseInfo.loadType = BrowseLoadType.FIRST_PAGE.ToString();
            }
            else
            {
                logBrowseInfo.loadType = BrowseLoadType.NEXT_PAGE.ToString();
            }

            logBrowseInfo.pageSize = pageSize;
            logBrowseInfo.page = pageNumber;

            logBrowseInfo.type = FilterLevel.ToBamsLogFilterType().ToString();
            logBrowseInfo.before = linesBefore;
            logBrowseInfo.after = linesAfter;

            return logBrowseInfo;
        }

        private LogBrowseInfo GetLogBrowseInfoForLastPage()
        {
            return new LogBrowseInfo()
            {
                LoadType = BrowseLoadType.LAST_PAGE,
                pageSize = pageSize,
                page = 0,
                FilterLevel = TalviVel.Shared.Constants.LogInfoLevel.ALL,
                searchText = null
            };
        }

        private FilteredLogBrowseInfo GetFilteredLogBrowseInfoForLastPage()
        {
            return new FilteredLogBrowseInfo()
            {
                loadType = BrowseLoadType.LAST_PAGE.ToString(),
                pageSize = pageSize,
                page = 0,
                type = FilterLevel.ToBamsLogFilterType().ToString(),
                before = linesBefore,
                after = linesAfter
            };
        }

        /// <summary>
        /// Throws only for an agent without filtering support when FilterLevel is something other
        /// than None. On an agent that supports filtering, this check never throws.
        /// </summary>
        private void ValidateFilterLevel()
        {
            if (!agent.AgentFeatures.SupportsLogFiltering && FilterLevel != LogFilterType.None)
            {
                throw new LogBusinessException(LogBusinessException.ReasonType.FilteringNotSupported);
            }
        }

        /// <summary>
        /// Trailing newlines are removed before splitting on '\n', so "a\nb\n" gives ["a", "b"]
        /// with no empty last entry. An empty page gives a list with one empty string.
        /// </summary>
        private List<string> ParseLogPage(string logPage)
        {
            char[] delimiter = {'\n'};
            return new List<string>(logPage.TrimEnd(delimiter).Split(delimiter));
        }

        /// <summary>
        /// A null line array gives an empty list.
        /// </summary>
        private List<string> ParseLogPage(LogLine[] logLines)
        {
            var textLines = new List<string>();

            if (logLines != null)
            {
                foreach (var logLine in logLines)
                {
                    textLines.Add(logLine.text);
                }
            }

            return textLines;
        }

        /// <summary>
        /// Used by the line reader. It fetches the page after the current one as a single block of
        /// text. Unlike GetPage, it does not check the filter level.
        /// </summary>
        internal TextReader GetTextReaderForNextPage()
        {
            var tempPageNumber = pageNumber + 1;
            return new StringReader(GetLogPage(tempPageNumber).text);
        }

        /// <summary>
        /// Joins the page's lines with '\n' and adds no trailing newline, so lines "a" and "b"
        /// become "a\nb". A null array gives an empty reader. Like every fetch, it advances
        /// pageNumber and refreshes the state fields.
        /// </summary>
        internal TextReader GetTextReaderForNextPageFiltered()
        {
            LogLine[] logLines;
            string line = string.Empty;

            var tempPageNumber = pageNumber + 1;
            var page = GetFilteredLogPage(tempPageNumber);
            logLines = page.lines;
			
            if (logLines != null)
            {
                for (var i = 0; i < logLines.Length; i++)
                {
                    line += logLines[i].text;
                    if (i != logLines.Length - 1)
                    {
                        line += "\n";
                    }

                }
            }

            return new StringReader(line);
        }
        public override string ToString()
        {
            return "logName=" + logName + ", page=" + pageNumber + ", more=" + morePages.ToString();
        }
    }
}
