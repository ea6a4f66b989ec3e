/*
 * Asks the agent to detect catalog objects from the top of one or more safesets. The request is
 * fixed to an empty start location, no recursion, no search, directories only and a single
 * pattern.
 */
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// Encapsulates the request information that is required when making a call to DetectCatalogObjects.   
    /// </summary>
    internal class DetectCatalogBrowseRequest : AbstractCatalogBrowseRequest
    {
        #region Member variables   
        internal const string WILDCARD_PATTERN = "*.*";
        /// <summary>
        /// A page size of one makes each call return at most one node. This is a const because the
        /// base constructor call can only use static values.
        /// </summary>
        private const uint pageSize = 1;
        private PatternCollection patterns;     
        #endregion

        /// <summary>
        /// The base constructors check the job reference, copy and require at least one safeset ID,
        /// and reject a zero page size, in that order.
        /// </summary>
        public DetectCatalogBrowseRequest(JobReference jobReference, IEnumerable<uint> safesetIds)
            : base(string.Empty, pageSize, jobReference, safesetIds, false)
        {
            this.patterns = new PatternCollection();
            this.patterns.Add( new Pattern( WILDCARD_PATTERN ) );            
        }

        #region AbstractBrowseRequest Overrides
        protected override bool PerformSearch
        {
            get
            {
                return false;
            }
        }

        protected override TalviVel.Shared.Constants.ObjectReturnType ObjectReturnType
        {
            get
            {
                return TalviVel.Shared.Constants.ObjectReturnType.DIRECTORIES_ONLY;
            }
        }

        protected override PatternCollection FilterPatterns
        {
            get
            {
                return this.patterns;
            }
        }
        #endregion     
    }
}
