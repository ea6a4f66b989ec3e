namespace TalviVel.Shared.Constants
{
    public enum LiveFeatureStatus
    {
        Available,
        NotAvailable,
        NotInstalled,
        NotSupported,
        RebootRequired
    }
}
