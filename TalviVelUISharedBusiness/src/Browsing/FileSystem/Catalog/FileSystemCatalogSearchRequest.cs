using System;
using System.Collections.Generic;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    /// <summary>
    /// An ICatalogBrowseRequest for file system backups. Performs a search operation.
    /// </summary>
    internal class FileSystemCatalogSearchRequest : AbstractCatalogBrowseRequest
    {
        /// <summary>
        /// The collection is stored by reference, so changes made by the caller after construction
        /// show up in this request.
        /// </summary>
        private PatternCollection patterns;

        /// <summary>
        /// Create a FileSystemCatalogSearchRequest configured with the provided startLocation,
        /// pageSize, and patterns.
        /// </summary>
        /// <param name="startLocation">The location from which to start searching.</param>
        /// <param name="pageSize">The number of results to fetch per request.</param>
        /// <param name="patterns">The search patterns to find.</param>
        /// <param name="jobReference">The job to search in.</param>
        /// <param name="safesetIds">The safesets to search.</param>
        /// <param name="recursive">
        /// If true, recursively searches the entire subtree below the start location. If false,
        /// restricts the search to the start location.
        /// </param>
        public FileSystemCatalogSearchRequest(
            string startLocation,
            uint pageSize,
            PatternCollection patterns,
            JobReference jobReference,
            IEnumerable<uint> safesetIds,
            bool recursive)
            : base(startLocation, pageSize, jobReference, safesetIds, recursive)
        {
            if (patterns == null)
            {
                throw new ArgumentNullException("patterns");
            }

            // Callers must pass at least one pattern. The searcher adds the wildcard by default.
            if (patterns.Count == 0)
            {
                throw new ArgumentException("At least one pattern is required.");
            }

            this.patterns = patterns;
        }

        /// <summary>
        /// Gets whether or not to perform a search operation.
        /// </summary>
        protected override bool PerformSearch
        {
            // Always true, which makes the base request run a pattern search rather than a plain
            // directory listing.
            get { return true; }
        }

        /// <summary>
        /// An ObjectReturnType that indicates to return catalog information relevant for backups.
        /// </summary>
        protected override ObjectReturnType ObjectReturnType
        {
            get { return ObjectReturnType.ForBackup; }
        }

        /// <summary>
        /// The patterns passed to the constructor, non-null and non-empty, as the base request's
        /// filter.
        /// </summary>
        protected override PatternCollection FilterPatterns
        {
            get { return this.patterns; }
        }
    }
}
