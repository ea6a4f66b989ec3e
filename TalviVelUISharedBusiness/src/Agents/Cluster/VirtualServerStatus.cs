/*
 * Lists virtual server status codes 0 to 5; UNDEFINED is 0, so it is the default value.
 */
namespace TalviVel.UI.Shared.Business.Agents.Cluster
{
    public enum VirtualServerStatus
    {
        UNDEFINED = 0,
        ALL = 1,
        AVAILABLE = 2,
        REGISTERED = 3,
        UNREGISTERED = 4,
        UNCONFIGURED = 5
    }
}
