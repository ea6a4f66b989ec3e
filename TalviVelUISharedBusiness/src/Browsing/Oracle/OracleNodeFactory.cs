using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.Oracle
{
    /// <summary>
    /// Represents a factory of Oracle component nodes.
    /// </summary>
    [Serializable]
    internal partial class OracleNodeFactory : INodeFactory
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        internal OracleNodeFactory()
        {
        }
        #endregion // Constructors
    } // class OracleNodeFactory
}
