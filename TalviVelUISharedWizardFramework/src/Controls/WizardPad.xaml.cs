/*
 * Declares delegate shapes for a network adapter changing, for a network adapter being selected
 * along with an IP address string, and for a help panel showing or hiding. It also declares the
 * HelpConversion choice between no conversion and HTML-to-XAML.
 */
using System.Windows;
using System.Windows.Controls;

using TalviVel.UI.Shared.WizardFramework.Components;
using TalviVel.UI.Shared.WizardFramework.ContentConversion;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;

using TalviVel.UI.Shared.Utility.Net;


namespace TalviVel.UI.Shared.WizardFramework.Controls
{
    public delegate void AdapterChangedEventHandler(NetworkInterface networkInterface);
    public delegate void AdapterSelectedEventHandler(NetworkInterface networkInterface, string ipAddress);

    public enum HelpConversion
    {
        None,
        HtmlToXaml,
    }

    public delegate void StepPanelHelpVisibleHandler(object sender, bool visible);
}
