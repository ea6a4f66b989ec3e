/*
 * Extends a browse request with the job reference and the safeset ids to browse.
 */
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public interface ICatalogBrowseRequest : IBrowseRequest
    {
        JobReference JobReference { get; }
        IEnumerable<uint> SafesetIds { get; }
    }
}
