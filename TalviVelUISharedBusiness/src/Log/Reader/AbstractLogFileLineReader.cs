/*
 * Turns a paged log reader into a line-by-line stream. Subclasses create the page reader in their
 * constructors, and the paging properties pass straight through to it. The read methods pull one
 * page at a time into a TextReader and move on to the next page when it runs out.
 */
using System.IO;

namespace TalviVel.UI.Shared.Business.Log.Reader
{
    internal abstract class AbstractLogFileLineReader : ILogFileLineReader
    {
        /// <summary>
        /// Must be assigned by the subclass constructor before any member is used.
        /// </summary>
        protected AbstractLogFilePageReader pageReader;
        /// <summary>
        /// Holds the current page's text. It is null until the first read and is shared by both
        /// read methods.
        /// </summary>
        private TextReader lineReaderForPage;

        public AbstractLogFileLineReader()
        {
        }


        public uint PageSize
        {
            get
            {
                return pageReader.PageSize;
            }
            set
            {
                pageReader.PageSize = value;
            }
        }

        public uint PageNumber
        {
            get
            {
                return pageReader.PageNumber;
            }
            set
            {
                pageReader.PageNumber = value;
            }
        }
        public int EstimatedPages
        {
            get { return pageReader.EstimatedPages; }
        }

        public bool MorePages
        {
            get { return pageReader.MorePages; }
        }

        /// <summary>
        /// Pages are fetched starting after the page reader's current page number, so setting
        /// PageNumber before the first read chooses where reading begins. When the current page
        /// runs out and MorePages is true, one more page is fetched in the same call. A null result
        /// means the end.
        /// </summary>
        public string ReadLine()
        {
            string readLine = null;

            if (lineReaderForPage == null)
            {
                lineReaderForPage = pageReader.GetTextReaderForNextPage();
            }

            readLine = lineReaderForPage.ReadLine();
            if (readLine == null && pageReader.MorePages)
            {
                lineReaderForPage = pageReader.GetTextReaderForNextPage();
                readLine = lineReaderForPage.ReadLine();
            }

            return readLine;
        }

        /// <summary>
        /// Follows the same flow as ReadLine, but fetches through the filtered path and sets
        /// FilterLevel on the page reader before each fetch.
        /// </summary>
        public string ReadLineFiltered(LogFilterType filterlevel)
        {
            string readLine = null;
            // Fetches a page whenever no reader is set yet, whatever the page number.
            if (lineReaderForPage == null)
            {
                pageReader.FilterLevel = filterlevel;
                lineReaderForPage = pageReader.GetTextReaderForNextPageFiltered();
            }

            readLine = lineReaderForPage.ReadLine();

            if (readLine == null && pageReader.MorePages)
            {
                pageReader.FilterLevel = filterlevel;
                lineReaderForPage = pageReader.GetTextReaderForNextPageFiltered();
                readLine = lineReaderForPage.ReadLine();
            }

            return readLine;
        }
    }
}
