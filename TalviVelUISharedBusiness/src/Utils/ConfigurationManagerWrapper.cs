/*
 * Reads application settings from the process configuration file through System.Configuration,
 * returning a key's raw string or that string parsed as an integer.
 */
using System.Diagnostics.CodeAnalysis;

namespace TalviVel.UI.Shared.Business.Utils
{
    [ExcludeFromCodeCoverage]
    public class ConfigurationManagerWrapper : IConfigurationManagerWrapper
    {
        public const string MaxValidityHoursForCachedData = "MaxValidityHoursForCachedData";

        public int GetIntFromAppSettings(string key)
        {
            var value = GetStringFromAppSettings(key);

            int validityHours;
            // A missing key or a value that is not a whole number leaves validityHours at 0, so
            // for example "abc" or an absent key both return 0 instead of throwing.
            int.TryParse(value, out validityHours);

            return validityHours;
        }

        public string GetStringFromAppSettings(string key)
        {
            return System.Configuration.ConfigurationManager.AppSettings[key];
        }
    }
}
