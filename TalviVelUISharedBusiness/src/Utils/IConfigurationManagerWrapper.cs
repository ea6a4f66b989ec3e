/*
 * Declares lookups of application settings by key, returning integer or string values.
 */
namespace TalviVel.UI.Shared.Business.Utils
{
    public interface IConfigurationManagerWrapper
    {
        int GetIntFromAppSettings(string key);
        string GetStringFromAppSettings(string key);
    }
}
