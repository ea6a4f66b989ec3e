using System;

namespace TalviVel.UI.Shared.Business.Common
{
    /// <summary>
    /// Credentials used to connect to an Oracle database.
    /// </summary>
    [Serializable]
    public class OracleCredential : Credentials
    {
        internal OracleCredential(TalviVel.Shared.AgentAPI.SOAP.Credentials credentials)
            : base(credentials)
        {
        }
    }
}
