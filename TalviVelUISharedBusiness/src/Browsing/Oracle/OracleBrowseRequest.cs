using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Common;
using Credentials = TalviVel.UI.Shared.Business.Common.Credentials;

namespace TalviVel.UI.Shared.Business.Browsing.Oracle
{
    /// <summary>
    /// Represents a request to browse the agent side Oracle objects.
    /// </summary>
    [Serializable]
    internal class OracleBrowseRequest : AbstractObjectBrowseRequest
    {
        private Credentials credentials;
        #region Constructors
        internal OracleBrowseRequest(string startLocation, uint pageSize, Credentials credentials)
            :
        base(startLocation, pageSize)
        {
            this.credentials = credentials;

        } // internal OracleBrowseRequest(string, uint, Credentials)
        #endregion // Constructors


        #region Abstract Accessors
        /// <summary>
        /// Returns DataSourceType.OracleAgent.
        /// </summary>
        public override DataSourceType DataSourceType
        {
            get { return DataSourceType.OracleAgent; }
        } // DataSourceType

        #endregion // Abstract Accessors

        /// <summary>
        /// Return a SOAP ready object.
        /// </summary>
        public override ObjectBrowseInfo ToSoapObject()
        {
            // call the base method
            ObjectBrowseInfo obi = base.ToSoapObject();

            // Null credentials leave obi.credentials exactly as the base set it.
            if(this.credentials != null)
                obi.credentials = this.credentials.ToSoapObject();

            return obi;
        }
    }
}
