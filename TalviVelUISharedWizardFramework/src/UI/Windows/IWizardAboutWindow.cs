using System.Collections.Generic;

namespace TalviVel.UI.Shared.WizardFramework.UI.Windows
{
    internal interface IWizardAboutWindow
    {
        /// <summary>
        /// Sets details of the About window.
        /// </summary>
        void SetDetails(string productName, Dictionary<string, string> details);
    }
}
