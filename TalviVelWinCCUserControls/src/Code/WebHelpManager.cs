namespace TalviVel.WinCC.UserControls.Code
{
    /// <summary>
    /// Holds the help that the windows show on F1 and on their help buttons. The host sets it once,
    /// before any window opens.
    /// </summary>
    public static class WebHelpManager
    {
        public static ContextSensitiveHelp WebHelp { get; set; }
    }
}
