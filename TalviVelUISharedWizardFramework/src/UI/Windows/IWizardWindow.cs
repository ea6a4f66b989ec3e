using System.Collections.Generic;
using System.Windows.Controls;

namespace TalviVel.UI.Shared.WizardFramework.UI.Windows
{
    internal interface IWizardWindow
    {
        /// <summary>
        /// Adds panels to the Content's grid.
        /// </summary>
        void AddSections(List<UserControl> wizardSections);

        /// <summary>
        /// Shows or hides the help panel.
        /// </summary>
        void ToggleHelpStrip();

        void SetTitle(string titleText);
    }
}
