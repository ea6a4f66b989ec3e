/*
 * Preference levels Default, Custom and Inherit, numbered 0 to 2; Default is the zero value.
 */
namespace TalviVel.UI.Shared.Business.Companies
{
    public enum PreferenceLevel
    {
        Default,
        Custom,
        Inherit
    }
}
