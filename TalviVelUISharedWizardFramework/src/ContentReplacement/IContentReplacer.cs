/*
 * Looks up replacement text for a key; the caller decides whether a missing key is an error.
 */
namespace TalviVel.UI.Shared.WizardFramework.ContentReplacement
{
    public interface IContentReplacer
    {
        string Replace(string keyValue, bool raiseErrorIfNotFound);
    }
}
