using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Restore.HyperV
{
    /// <summary>
    /// A point a Hyper-V virtual machine of a backup plan can be restored to, as the agent
    /// reported it.
    /// </summary>
    [Serializable]
    public class RestorePoint
    {
        private readonly VirtualMachineSafesetInfo restorePoint;

        internal RestorePoint(VirtualMachineSafesetInfo restorePoint)
        {
            this.restorePoint = restorePoint;
        }
    }
}
