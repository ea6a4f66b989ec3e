/*
 * Vault profile types. Cloud is 0 and so the default; Unknown is 3.
 */
namespace TalviVel.UI.Shared.Business.Companies
{
    public enum VaultProfileVaultType
    {
        Cloud,
        DownMarketAppliance,
        TalviVelRecoveryAppliance,
        Unknown
    }
}
