/*
 * Contract for a wizard session store: keyed user data read back typed, the last step reached, and
 * the session file's name and whether it is new.
 */
namespace TalviVel.UI.Shared.WizardFramework
{
    public interface IWizardSession
    {
        void Clear();

        string ProductName { get; }

        void SetUserData(string key, object obj);
        void SetUserData(string key, object obj, bool persistData);
        T GetUserData<T>(string key);
        string LastStep { get; set; }
        bool IsNewSessionFile { get; }
        string SessionFileName { get; }
    }
}
