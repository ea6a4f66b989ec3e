using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    /// <summary>
    /// Represents a request to browse the agent side bare metal restore devices.
    /// </summary>
    class BareMetalRestoreBrowseRequest : AbstractObjectBrowseRequest
    {
        #region Constructors
        /// <summary>
        /// Adds nothing to the base request except the BareMetalRestore data source type.
        /// </summary>
        public BareMetalRestoreBrowseRequest(string startLocation, uint pageSize)
            : base(startLocation, pageSize) {
        }
        #endregion // Constructors

        #region Abstract Accessors
        /// <summary>
        /// Returns DataSourceType.BareMetalRestore.
        /// </summary>
        public override DataSourceType DataSourceType {
            get { return DataSourceType.BareMetalRestore; }
        } // DataSourceType

        #endregion // Abstract Accessors
    } // class BareMetalRestoreBrowseRequest
}
