/*
 * Enumerates agent kit kinds; Unknown is zero, so an unset value reads as Unknown.
 */
namespace TalviVel.UI.Shared.Business.Agents
{
    public enum AgentKitType
    {
        Unknown = 0,
        Standard = 1,
        HyperVManagement = 2,
        HyperVHost = 3,
        VRA = 4,
        VDAManagement = 5,
        VDAHost = 6
    }
}
