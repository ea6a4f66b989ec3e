using System.Globalization;

namespace TalviVel.WinCC.UserControls.Code
{
    /// <summary>
    /// Turns a topic of <see cref="Resources.ContextSensitiveHelpTopics"/> into the numeric help
    /// topic ID that the help-topic index maps to a help page.
    /// </summary>
    public static class HelpIdConverter
    {
        public static int ConvertHelpResourceToID(string helpResource)
        {
            return int.Parse(helpResource, CultureInfo.InvariantCulture);
        }
    }
}
