/*
 * Lists mount capability states 0 to 5. Undefined is 5, so an unset value is NotSupported (0), not
 * Undefined.
 */
namespace TalviVel.UI.Shared.Business.Agents
{
    public enum MountCapabilityStatus
    {
        NotSupported = 0,
        NotInstalled = 1,
        NotAvailable = 2,
        Available = 3,
        RebootRequired = 4,
        Undefined = 5
    }
}
