/*
 * Adds the job reference, the safeset IDs and a recursion flag to the basic browse request, for
 * browses that run against catalog data rather than the live file system. AbstractBrowseRequest
 * still validates the start location and page size and builds the SOAP object. Derived classes
 * must still supply the search mode, the return type and the filter patterns.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// Encapsulates the request information that is required when making a call to DetectCatalogObjects.           
    /// </summary>
    [Serializable]
    internal abstract class AbstractCatalogBrowseRequest : AbstractBrowseRequest, ICatalogBrowseRequest
    {
        #region Member variables
        protected JobReference jobReference;
        protected List<uint> safesetIds;
        protected bool recursive;
        #endregion

        public AbstractCatalogBrowseRequest(string startLocation,
            uint pageSize, JobReference jobReference, IEnumerable<uint> safesetIds, bool recursive)
            : base(startLocation, pageSize)
        {
            // Validate arguments.
            if (jobReference == null)
            {
                throw new System.ArgumentNullException("jobReference");
            }
            else if (safesetIds == null)
            {
                throw new System.ArgumentNullException("safesetIds");
            }

            this.jobReference = jobReference;
            // The IDs are copied into a private list, so later changes to the caller's sequence do
            // not affect this request, and a lazily built sequence is enumerated only once. The
            // emptiness check comes after the copy so that it counts the copied values.
            this.safesetIds = new List<uint>(safesetIds);
            if (this.safesetIds.Count == 0)
            {
                throw new System.ArgumentException("At least one safeset Id is required.", "safesetIds");
            }
            this.recursive = recursive;            
        }

        public JobReference JobReference
        {
            get { return jobReference; }
        }

        public IEnumerable<uint> SafesetIds
        {
            // Returns the stored list itself, typed as a sequence.
            get { return safesetIds; }
        }

        /// <summary>
        /// Defines whether to browse recursively.
        /// </summary>
        protected override bool RecursiveBrowse
        {
            // Feeds the selector's recursive flag when AbstractBrowseRequest.ToSoapObject builds
            // the request.
            get { return recursive; }
        }    
    }
}
