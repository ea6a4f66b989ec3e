using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// Encapsulates the information required to open a browsing session on an agent for a particular data source.
    /// </summary>
    [System.Serializable]
    internal abstract class AbstractBrowseRequest : BusinessObject, IBrowseRequest
    {
        #region Member variables
        // The default number of nodes which the agent will return for each browse operation.
        internal const uint DEFAULT_PAGE_SIZE = 1000;
        
        /// <summary>
        /// The starting location (i.e. the path) from which children will be retrieved.
        /// </summary>
        protected string startLocation;

        /// <summary>
        /// The maximum number of nodes to return.
        /// </summary>
        private uint pageSize = DEFAULT_PAGE_SIZE;

        /// <summary>
        /// The page number.
        /// </summary>
        private uint pageNumber;
        #endregion

        /// <summary>
        /// Defines whether to search or browse the files.
        /// </summary>
        protected abstract bool PerformSearch { get; }

        /// <summary>
        /// Defines the allowable object types for the agent to return.
        /// </summary>
        protected abstract TalviVel.Shared.Constants.ObjectReturnType ObjectReturnType { get; }

        /// <summary>
        /// Defines whether to browse recursively.
        /// </summary>
        protected abstract bool RecursiveBrowse { get; }
   
        /// <summary>
        /// Gets the filter patterns.
        /// </summary>
        protected abstract PatternCollection FilterPatterns { get; }

        /// <summary>
        /// Pages start at 1. A page size of zero is rejected because it would return no nodes.
        /// </summary>
        public AbstractBrowseRequest(string startLocation, uint pageSize)
        {
            if (startLocation == null)
            {
                throw new System.ArgumentNullException("startLocation");
            }
            if (pageSize == 0)
            {
                throw new System.ArgumentOutOfRangeException("Page size cannot be zero.");
            }

            this.startLocation = startLocation;
            this.pageNumber = 1;
            this.pageSize = pageSize;
        }

        public string StartLocation
        {
            get { return startLocation; }
        }

        /// <summary>
        /// Moves to the next page. The node factory's CreateMore calls it so that a More node
        /// fetches the following page.
        /// </summary>
        public void IncrementPageNumber()
        {
            this.pageNumber++;
        }

        /// <summary>
        /// Gets or sets the page number.
        /// </summary>
        public uint PageNumber
        {
            get { return pageNumber; }
            // The setter does not check the value, so 0 can be assigned here although the
            // constructor starts at 1.
            set { pageNumber = value; }
        }

        /// <summary>
        /// Builds a single-filter request from the subclass settings. Sorting, credentials, job ID
        /// and date filters are always left unset.
        /// </summary>
        public virtual ObjectBrowseInfo ToSoapObject()
        {
            ObjectBrowseInfo browseInfo = new ObjectBrowseInfo();
            browseInfo.search = PerformSearch;
            browseInfo.loadType = BrowseLoadType.LOAD_SUMMARY.ToString();
            browseInfo.page = pageNumber;
            browseInfo.pageSize = pageSize;
            browseInfo.sortKey = null;
            browseInfo.sortDescending = false;
            browseInfo.credentials = null;
            browseInfo.jobId = null;

            ObjectSelector selector = new ObjectSelector();
            selector.startLocation = startLocation;
            selector.displayLocation = null;
            selector.separator = null;
            selector.containerSpecs = null;
            selector.ReturnType = ObjectReturnType;
            selector.recursive = RecursiveBrowse;
            selector.dateFilters = null;
            // FilterPatterns must not be null, or this call throws.
            selector.specs = FilterPatterns.ToSoapObject();

            browseInfo.filters = new ObjectSelector[] { selector };

            return browseInfo;
        }
    }
}
