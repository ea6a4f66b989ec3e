using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using JobType = TalviVel.UI.Shared.Business.Jobs.JobType;

namespace TalviVel.UI.Shared.Business.Browsing.SQL.Catalog
{
    /// <summary>
    /// Represents a request to browse the SQL components in a Safeset catalog.
    /// </summary>
    [Serializable]
    internal class SQLCatalogBrowseRequest : AbstractCatalogBrowseRequest
    {
        /// <summary>
        /// Matches every entry, so catalog browses return everything below the start location.
        /// </summary>
        internal const string WILDCARD_PATTERN = @"*.*";
        PatternCollection patterns;
        private JobType jobType;

        /// <summary>
        /// Constructor
        /// </summary>
        public SQLCatalogBrowseRequest(
            string startLocation,
            uint pageSize,
            JobReference jobReference,
            System.Collections.Generic.IEnumerable<uint> safesetIds,
            JobType jobType)
            : base(startLocation, pageSize, jobReference, safesetIds, false)
        {
            // instantiate patterns and add the wildcard pattern
            this.patterns = new PatternCollection();
            this.patterns.Add(new Pattern(WILDCARD_PATTERN));

            // Kept so ToSoapObject can apply the SqlServer2012 changes after the base has built
            // the request.
            this.jobType = jobType; // store job type for serialization

        } // SQLCatalogBrowseRequest(string, uint, JobReference, IEnumerable<uint>, JobType)


        /// <summary>
        /// Should only browse, not search for SQL catalog components.
        /// </summary>
        protected override bool PerformSearch
        {
            get { return false; } // don't want to perform search
        }


        /// <summary>
        /// Start ReturnType should be SELF_AND_CHILDREN.
        /// This will mean all SQL database and databases peers are returned.
        /// </summary>
        protected override ObjectReturnType ObjectReturnType
        {
            get { return ObjectReturnType.SELF_AND_CHILDREN; }
        } // ObjectReturnType


        /// <summary>
        /// Accessor for the pattern collection that contains the pattern on which to filter.
        /// </summary>
        protected override PatternCollection FilterPatterns
        {
            get { return this.patterns; }
        } // FilterPatterns
        
        public override ObjectBrowseInfo ToSoapObject()
        {
            ObjectBrowseInfo obi = base.ToSoapObject( ); 

            // Only SqlServer2012 jobs change the request; other job types get the base object
            // unchanged.
            if(jobType == JobType.SqlServer2012)
            {
                // apply the changes to support 2012
                obi.RestoreBrowseOption = RestoreBrowseType.WRITER;

                // make the request to listing all SQL2012 instances
                if(obi.filters[0].startLocation == "")
                {
                    // Assumes the base fills filters with at least one element. An empty start
                    // location, used for root loads, becomes the SQL 2012 root so the agent lists
                    // all instances.
                    obi.filters[0].startLocation = @"$SQL2012$:\";
                }
            }

            return obi;
        }
    } // class SQLCatalogBrowseRequest
}
