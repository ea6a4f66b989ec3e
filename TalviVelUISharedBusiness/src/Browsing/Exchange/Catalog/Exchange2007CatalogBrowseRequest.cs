/*
 * Describes a browse of the Exchange 2007 catalog. It hands the start location, page size, job and
 * safesets to the shared catalog request, disables search, requests all object kinds and filters
 * with a single wildcard pattern.
 */
using TalviVel.UI.Shared.Business.Jobs;
using System.Collections.Generic;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog
{
    internal class Exchange2007CatalogBrowseRequest : AbstractCatalogBrowseRequest
    {
        internal const string WILDCARD_PATTERN = "*.*";
        private PatternCollection patterns;

        public Exchange2007CatalogBrowseRequest(string startLocation, uint pageSize, JobReference jobReference, IEnumerable<uint> safesetIds)
            : base(startLocation, pageSize, jobReference, safesetIds, /*performSearch: */ false)
        {
            // The one-pattern collection is created per request and is returned by every read of
            // FilterPatterns.
            patterns = new PatternCollection();
            patterns.Add(new Pattern(WILDCARD_PATTERN));
        }

        protected override bool PerformSearch
        {
            //for exchange 2007 browse, we don't use search to filter the list
            get { return false; }
        }

        protected override ObjectReturnType ObjectReturnType
        {
            get { return ObjectReturnType.ObjectsAll; }
        }

        protected override PatternCollection FilterPatterns
        {
            get { return patterns; }
        }
    }
}
