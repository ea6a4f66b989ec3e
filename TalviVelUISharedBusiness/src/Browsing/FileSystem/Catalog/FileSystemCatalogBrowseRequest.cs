/*
 * Describes one catalog browse of file-system entries: it starts at a location and covers the
 * given safesets under a job. It asks for a shallow descent filtered only by a single match-all
 * pattern, with searching turned off.
 */
using System.Collections.Generic;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    class FileSystemCatalogBrowseRequest : AbstractCatalogBrowseRequest
    {
        internal const string WILDCARD_PATTERN = @"*.*";

        private PatternCollection patterns;

        public FileSystemCatalogBrowseRequest(string startLocation, uint pageSize, JobReference jobReference, IEnumerable<uint> safesetIds) : 
            base(startLocation, pageSize, jobReference, safesetIds, false)
        {
            // Each request builds its own pattern collection holding just the *.* wildcard.
            patterns = new PatternCollection();
            patterns.Add(new Pattern(WILDCARD_PATTERN));
        }

        protected override ObjectReturnType ObjectReturnType
        {
            get { return ObjectReturnType.ShallowDescend; }
        }

        protected override PatternCollection FilterPatterns
        {
            get { return patterns; }
        }

        protected override bool PerformSearch
        {
            get { return false; }
        }
    }
}
