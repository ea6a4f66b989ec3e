/*
 * Safeset location: AlternateSafesetLocation is 0 and so the default; Vault is 1.
 */
namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    public enum SafesetLocationType
    {
        AlternateSafesetLocation = 0,
        Vault
    }
}
