using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    /// <summary>
    /// An ICatalogSearcher for file system safesets. Depends on <see cref="FileSystemCatalogNodeFactory"/>.
    /// </summary>
    /// <remarks>
    /// <para>BEWARE: The agent and job reference that we use during the ICatalogBrowseRequest
    /// <i>are not those used by the actual search proper</i>! This is for historical reasons and
    /// is sort of a weird hack. The HedgeHog project must go through different agents in order
    /// to search (1 agent per catalog) and there should be a GetCatalog method that provides an
    /// agent to browse a certain catalog in a certain job. But in the meantime, this works.</para>
    /// </remarks>
    internal class FileSystemCatalogSearcher : BusinessObject, ICatalogSearcher
    {
        /// <summary>
        /// The WILDCARD_PATTERN is the search pattern that should be used if the user provides no
        /// pattern. The wild card pattern matches all files from the start location on down.
        /// </summary>
        internal const string WILDCARD_PATTERN = @"*.*";

        private TalviVel.UI.Shared.Business.Agents.IAgentInternal agent;
        private JobReference jobReference;
        private List<uint> safesetIds;
        private string startLocation;
        private TalviVel.UI.Shared.Business.Common.PatternCollection patterns;
        private bool recursive;
        private List<ICatalogNode> results;
        private More more;
        private uint pageSize;
        private uint pageNumber;
        private JobType jobType;

        /// <summary>
        /// Create a FileSystemCatalogSearcher configured to use a certain agent, job (that is not
        /// the real job), and safeset.
        /// </summary>
        /// <param name="agent">The agent to use to perform the browse request.</param>
        /// <param name="jobReference">The job reference that is <i>not</i>
        /// the one we will search in.</param>
        /// <param name="safesetIds">The safesets to search in.</param>
        public FileSystemCatalogSearcher(TalviVel.UI.Shared.Business.Agents.IAgentInternal agent, JobReference jobReference, IEnumerable<uint> safesetIds, JobType jobType)
        {
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            if (jobReference == null)
            {
                throw new ArgumentNullException("jobReference");
            }

            if (safesetIds == null)
            {
                throw new ArgumentNullException("safesetIds");
            }

            this.agent = agent;
            this.jobReference = jobReference;
            // The caller's sequence is copied, so later changes to it do not reach this searcher,
            // and an empty sequence is rejected below.
            this.safesetIds = new List<uint>(safesetIds);
            this.jobType = jobType;

            if (this.safesetIds.Count == 0)
            {
                throw new ArgumentException("At least one safeset is required.", "safesetIds");
            }

            // Initialize...
            this.startLocation = string.Empty;
            // The default is a single wildcard pattern, so a search with no user pattern matches
            // every file beneath the start location.
            this.patterns = new TalviVel.UI.Shared.Business.Common.PatternCollection();
            this.patterns.Add(new TalviVel.UI.Shared.Business.Common.Pattern(WILDCARD_PATTERN));
            this.recursive = true;
            this.results = new List<ICatalogNode>();
            // Page size 1000 and page 1 are the defaults for Search. SearchAll always asks for
            // 1000 per request, whatever PageSize holds.
            this.pageSize = 1000;
            this.pageNumber = 1;
        }

        /// <summary>
        /// Specifies the next page of results to display. The default is page
        /// is page 1. This setting allows you to set the page, to return the defined
        /// PageSize of items.
        /// </summary>
        public uint PageNumber
        {
            get
            {
                return this.pageNumber;
            }
            set
            {
                // The notification is raised only on a real change, so setting the same page
                // number again triggers nothing.
                if (this.pageNumber != value)
                {
                    this.pageNumber = value;
                    this.NotifyPropertyChanged("PageNumber");
                }
            }
        }

        /// <summary>
        /// Specifies how many items to return from the agent at a time.
        /// The default is 1000 items at a time.
        /// </summary>
        public uint PageSize
        {
            get
            {
                return this.pageSize;
            }
            set
            {
                if (this.pageSize != value)
                {
                    this.pageSize = value;
                    this.NotifyPropertyChanged("PageSize");
                }
            }
        }

        /// <summary>
        /// Gets and sets the path from which to start searching. The path is inclusive of
        /// all directories <i>up to and including</i> the start location.
        /// </summary>
        public string StartLocation
        {
            get
            {
                return this.startLocation;
            }

            set
            {
                // Null is rejected, while an empty string is allowed and is the initial value.
                if (value == null)
                {
                    throw new ArgumentNullException("startLocation");
                }

                // The notification is raised only when the value actually changes.
                if (this.startLocation != value)
                {
                    this.startLocation = value;
                    this.NotifyPropertyChanged("StartLocation");
                }
            }
        }

        /// <summary>
        /// Gets the set of patterns to search for.
        /// </summary>
        /// <remarks>
        /// The patterns are OR'ed together to form one search. That means that if more than one
        /// pattern is provided, then each file will be checked against <i>each</i> pattern, and a
        /// match on any pattern is sufficient to include a file in the results.
        /// </remarks>
        public TalviVel.UI.Shared.Business.Common.PatternCollection Patterns
        {
            get { return this.patterns; }
        }

        /// <summary>
        /// Gets and sets whether to search recursively beneath the starting location. If set to
        /// <i>true</i>, then all directories under the starting location will also be searched.
        /// Otherwise, only the files in the search location are searched.
        /// </summary>
        public bool Recursive
        {
            get
            {
                return this.recursive;
            }

            set
            {
                if (this.recursive != value)
                {
                    this.recursive = value;
                    this.NotifyPropertyChanged("Recursive");
                }
            }
        }

        /// <summary>
        /// Performs a search for all results. Populates the <see cref="Results"/> property with
        /// the search results.
        /// </summary>
        public void SearchAll()
        {
            // Results are cleared before the pattern check, so a failed call still leaves Results
            // empty.
            this.results.Clear();
            this.more = null;

            // The request constructor also rejects empty patterns, but checking here raises the
            // business exception that callers expect instead of an ArgumentException.
            if (this.patterns.Count == 0)
            {
                throw new CatalogSearchBusinessException(CatalogSearchBusinessException.ReasonType.PatternsEmpty);
            }

            // The factory and the request are built from this searcher's agent and job reference,
            // which are not the ones the search itself runs against.
            FileSystemCatalogNodeFactory nodeFactory = new FileSystemCatalogNodeFactory(
                this.agent,
                this,
                this.jobReference,
                jobType);
            // The page size is fixed at 1000 here and not taken from PageSize, because
            // BrowseAllCatalog pulls every page.
            ICatalogBrowseRequest request = new FileSystemCatalogSearchRequest(
                this.startLocation,
                1000,
                this.patterns,
                this.jobReference,
                this.safesetIds,
                this.recursive);

            // Each node is cast to ICatalogNode, so the factory must return only catalog nodes, or
            // the cast throws.
            foreach (INode node in this.agent.BrowseAllCatalog(request, nodeFactory))
            {
                this.results.Add((ICatalogNode)node);
            }
        }

        /// <summary>
        /// Performs a search. Populates the <see cref="Results"/> property with the search
        /// results, and sets <see cref="MoreResults"/> to indicate whether more results are
        /// available.
        /// </summary>
        public void Search()
        {
            // Clearing both fields means that if the browse throws, MoreResults reports false and
            // no stale results from an earlier search remain.
            this.results.Clear();
            this.more = null;

            if (this.patterns.Count == 0)
            {
                throw new CatalogSearchBusinessException(CatalogSearchBusinessException.ReasonType.PatternsEmpty);
            }
            FileSystemCatalogNodeFactory nodeFactory = new FileSystemCatalogNodeFactory(
                this.agent,
                this,
                this.jobReference,
                jobType);
            ICatalogBrowseRequest request = new FileSystemCatalogSearchRequest(
                this.startLocation,
                pageSize,
                this.patterns,
                this.jobReference,
                this.safesetIds,
                this.recursive);
            // PageNumber is set after construction because the request constructor takes no page
            // number.
            request.PageNumber = pageNumber;

            foreach (INode node in this.agent.BrowseCatalog(request, nodeFactory))
            {
                // A More node marks that further pages exist. It is stored for SearchMore and is
                // not added to Results.
                if (node is More)
                {
                    this.more = (More)node;
                }
                else
                {
                    this.results.Add((ICatalogNode)node);
                }
            }
        }

        /// <summary>
        /// Performs a search for more results.
        /// </summary>
        public void SearchMore()
        {
            // SearchMore is valid only after a Search that returned a More node.
            if (this.more == null)
            {
                throw new System.InvalidOperationException();
            }
            FileSystemCatalogNodeFactory nodeFactory = new FileSystemCatalogNodeFactory(
                this.agent,
                this,
                this.jobReference,
                jobType);

            // The stored More node carries the request for the next page, so the original search
            // parameters are reused. Changes made since then to StartLocation, Patterns or
            // Recursive are not applied.
            ICatalogBrowseRequest request = (ICatalogBrowseRequest)this.more.BrowseRequest;

            // The browse runs before more is cleared, so if it throws, the old More node remains
            // and the call can be retried.
            ICollection<INode> nodes = this.agent.BrowseCatalog(request, nodeFactory);
            // Cleared so that MoreResults becomes false unless this page returns its own More
            // node.
            this.more = null;
            foreach (INode node in nodes)
            {
                if (node is More)
                {
                    this.more = (More)node;
                }
                else
                {
                    // Unlike Search, results here are appended to the existing list, which then
                    // builds up across pages.
                    this.results.Add((ICatalogNode)node);
                }
            }
        }

        /// <summary>
        /// Gets the search results. Only valid after calling <see cref="Search()"/> or
        /// <see cref="SearchMore()"/>. Calling <see cref="Search()"/> discards all existing
        /// results.
        /// </summary>
        public IEnumerable<ICatalogNode> Results
        {
            get { return this.results; }
        }

        /// <summary>
        /// Indicates whether or not there are more results that can be retrieved with
        /// SearchMore() method.
        /// </summary>
        public bool MoreResults
        {
            get { return this.more != null; }
        }

        #region IContainerNode implementation

        /// <summary>
        /// Gets an enumeration of INodes holding the child nodes of this node.
        /// </summary>
        public IEnumerable<INode> Children
        {
            // The searcher takes the node and container interfaces only to act as the factory's
            // parent, and the tree-browsing members are not supported.
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Unselects this node and any child nodes that are selected.
        /// </summary>
        public void UnselectAll()
        {
            throw new NotImplementedException();
        }

        public void OpenMore(IExpandableNode more)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region INode implementation

        /// <summary>
        /// This method always returns the empty string. It is not defined for this class.
        /// </summary>
        public string Id
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// This method always returns the empty string. It is not defined for this class.
        /// </summary>
        public string InternalName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// This method always returns the empty string. It is not defined for this class.
        /// </summary>
        public string DisplayName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// This method always returns the empty string. It is not defined for this class.
        /// </summary>
        public string TipText
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// This method always returns the empty string. It is not defined for this class.
        /// </summary>
        public string InternalPath
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// This method always returns the empty string. It is not defined for this class.
        /// </summary>
        public string DisplayPath
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// This method always returns null. It is not defined for this class.
        /// </summary>
        public IContainerNode Parent
        {
            get { return null; }
        }

        /// <summary>
        /// This method always returns null. It is not defined for this class.
        /// It is not safe to set this property for this class.
        /// </summary>
        public IBrowseTree Tree
        {
            get { return null; }
            // Setting Tree always throws NotSupportedException.
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Always returns false as there are no child nodes that can be partially selected.
        /// </summary>
        public bool PartiallySelected
        {
            get { return false; }
        }

        /// <summary>
        /// Always returns false as there are no child nodes that can be implicitly selected.
        /// </summary>
        public bool ImplicitlySelected
        {
            get { return false; }
        }

        /// <summary>
        /// This method is not yet implemented (for this class).
        /// </summary>
        public IconType IconType
        {
            get { throw new NotImplementedException(); }
        }

        public NodeType NodeType
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// This property is not yet implemented (for this class).
        /// </summary>
        public INode this[string id]
        {
            get { throw new NotImplementedException(); }
        }

        public bool NeedsTranslation
        {
            get { return false; }
        }

        #endregion

        #region IExpandableNode implementation

        /// <summary>
        /// Indicates whether or not this node has been opened.
        /// </summary>
        public bool Opened
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Fetches the child nodes for this node and marks it as opened. Will not fetch child 
        /// nodes if they have already been fetched.
        /// </summary>
        public void Open()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Open node with credentials. Needed for CIFS sections only.
        /// </summary>
        public void Open(TalviVel.UI.Shared.Business.Common.Credentials credentials)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Marks this node as closed and closes all child nodes. Child nodes still remain fetched.
        /// </summary>
        public void Close()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
