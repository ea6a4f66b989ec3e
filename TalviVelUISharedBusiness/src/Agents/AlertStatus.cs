using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// The agent's answer to a save, handed back to the caller of the save.
    /// </summary>
    [Serializable]
    public class AlertStatus
    {
        public AlertStatus(Result result)
        {
            this.Result = result;
        }

        public Result Result { get; private set; }
    }
}
