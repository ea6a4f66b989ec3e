/*
 * Fixes the settings for an ordinary, non-search browse of an agent's file system: one level at a
 * time, directories only, and a single wildcard filter pattern. The data source type is left to
 * each concrete request.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing
{      
    /// <summary>
    /// Encapsulates the information required to open a browsing session on an agent for a particular
    /// OS browse source.
    /// </summary>
    [System.Serializable]    
    internal abstract class AbstractObjectBrowseRequest : AbstractBrowseRequest, IObjectBrowseRequest
    {
        private PatternCollection patterns;        

        public AbstractObjectBrowseRequest(string startLocation, uint pageSize)
            : base(startLocation, pageSize )
        {
            // The pattern collection is built once here. FilterPatterns returns this same instance
            // each time, and AbstractBrowseRequest.ToSoapObject converts it into the selector's
            // specs.
            this.patterns = new PatternCollection();
            this.patterns.Add( Pattern.Wildcard );
        }

        #region Abstract Declarations
        /// <summary>
        /// AlternateSafesetLocationNodeFactory reads this value through IObjectBrowseRequest and
        /// passes it to every node it creates.
        /// </summary>
        public abstract TalviVel.Shared.Constants.DataSourceType DataSourceType { get; }
        #endregion

        #region Overrides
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

        protected override bool RecursiveBrowse
        {
            get
            {
                return false;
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
