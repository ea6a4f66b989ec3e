/*
 * Agent upgrade states; Idle is zero and the rest count upward from it.
 */
namespace TalviVel.UI.Shared.Business.Agents
{
    public enum AgentUpgradeStatus
    {
        Idle = 0,
        Upgrading,
        PendingReboot,
        Error
    }
}
