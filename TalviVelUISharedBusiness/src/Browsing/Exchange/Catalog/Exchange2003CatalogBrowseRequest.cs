/*
 * Describes a browse of the Exchange 2003 catalog. It passes the start location, page size, job
 * and safesets to the shared catalog request with search switched off, asks for all object kinds
 * and filters with one wildcard pattern.
 */
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog
{
    internal class Exchange2003CatalogBrowseRequest : AbstractCatalogBrowseRequest
    {
        internal const string WILDCARD_PATTERN = "*.*";
        private PatternCollection patterns;

        public Exchange2003CatalogBrowseRequest(string startLocation, uint pageSize, JobReference jobReference, IEnumerable<uint> safesetIds)
            : base(startLocation, pageSize, jobReference, safesetIds, false)
        {
            // The pattern collection is built once per request, and FilterPatterns returns this
            // same instance on every read.
            patterns = new PatternCollection();
            patterns.Add(new Pattern(WILDCARD_PATTERN));
        }

        protected override bool PerformSearch
        {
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
