namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// One choice of the restore mode page.
    /// </summary>
    public class RestoreModeItem
    {
        public RestoreModeItem(WizardMode mode, string text, bool isEnabled, bool isSelected, string[] plugins)
        {
            this.Mode = mode;
            this.Text = text;
            this.IsEnabled = isEnabled;
            this.IsSelected = isSelected;
            this.Plugins = plugins;
        }

        public WizardMode Mode { get; private set; }

        public string Text { get; private set; }

        public bool IsEnabled { get; private set; }

        public bool IsSelected { get; set; }

        public string[] Plugins { get; private set; }

        /// <summary>
        /// True for a mode that shares the safeset instead of restoring it.
        /// </summary>
        public bool IsMount
        {
            get { return this.Mode.ToString().EndsWith("MOUNT"); }
        }
    }
}
