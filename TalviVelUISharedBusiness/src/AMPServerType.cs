/*
 * Names the kinds of AMP server, with zero kept for an undefined kind.
 */
namespace TalviVel.UI.Shared.Business
{
    public enum AMPServerType
    {
        Undefined = 0,
        Proxy = 1,
        Redirector = 2
    }
}
