/*
 * Declares the SOAP-to-bans vault settings map that MapperFactory registers; BuildMap receives the
 * configuration but sets no member rules.
 */
using TalviVel.UI.Shared.Utility.Mapper;

namespace TalviVel.UI.Shared.DataAccess.Mappers
{
    class SoapVaultSettingsToBansVaultSettingsMap : IMap<TalviVel.Shared.AgentAPI.SOAP.VaultSettings, bans.VaultSettings>
    {
        public void BuildMap(IMapperConfiguration<TalviVel.Shared.AgentAPI.SOAP.VaultSettings, bans.VaultSettings> configuration)
        {
        }
    }
}
