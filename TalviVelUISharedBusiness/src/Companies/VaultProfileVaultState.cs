/*
 * Vault profile states: Unspecified (0, the default), Online or Offline.
 */
namespace TalviVel.UI.Shared.Business.Companies
{
    public enum VaultProfileVaultState
    {
        Unspecified,
        Online,
        Offline
    }
}
