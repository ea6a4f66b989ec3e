/*
 * Browses an agent's alternate safeset location. It keeps the object-browse defaults (wildcard
 * pattern, non-recursive, no search) but widens the result to files as well as directories.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// Encapsulates the information required to open a browsing session on an agent's
    /// alternate safeset location.
    /// </summary>
    [System.Serializable]
    internal class AlternateSafesetLocationBrowseRequest : AbstractObjectBrowseRequest
    {
        private TalviVel.Shared.Constants.DataSourceType dataSourceType;

        public AlternateSafesetLocationBrowseRequest(string startLocation, uint pageSize, DataSourceType datasourceType)
            : base(startLocation, pageSize)
        {
            // Stored unchanged and returned by DataSourceType, so the nodes built from this
            // request's results carry the same type.
            this.dataSourceType = datasourceType;
        }

        #region AbstractBrowseRequest Overrides
        public override TalviVel.Shared.Constants.DataSourceType DataSourceType
        {
            get { return this.dataSourceType; }
        }

        protected override TalviVel.Shared.Constants.ObjectReturnType ObjectReturnType
        {
            get
            {
                // Replaces the directories-only default of AbstractObjectBrowseRequest, so files
                // appear in the result as well as folders.
                return TalviVel.Shared.Constants.ObjectReturnType.FILES_AND_DIRECTORIES;
            }
        }
        #endregion
    }
}
