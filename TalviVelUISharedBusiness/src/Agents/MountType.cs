/*
 * Lists two mount mechanisms, CBFS (0, the default) and VRA (1).
 */
namespace TalviVel.UI.Shared.Business.Agents
{
    public enum MountType
    {
        CBFS,
        VRA
    }
}
