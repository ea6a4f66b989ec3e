using System;

namespace TalviVel.UI.Shared.Business.Common
{
    /// <summary>
    /// Credentials used to reach a network share.
    /// </summary>
    [Serializable]
    public class NetworkShareCredentials : Credentials
    {
        internal NetworkShareCredentials(TalviVel.Shared.AgentAPI.SOAP.Credentials credentials)
            : base(credentials)
        {
        }
    }
}
