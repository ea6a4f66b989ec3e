namespace TalviVel.UI.Shared.Business.Preferences
{
    /// <summary>
    /// Value should be an integer in MINUTES between 1 and 1440 (1 minutes to 24 hours).
    /// </summary>
    public class SessionTimeoutTimePreference : AbstractMinMaxIntPreference
    {
        public override int Minimum
        {
            get { return 1; }
        }

        public override int Maximum
        {
            get { return 1440; }
        }
        
        protected override int Default
        {
            get { return 20; }
        }

        public override string Name
        {
            get { return PreferenceName; }
        }

        public static string PreferenceName
        {
            get { return "SessionTimeoutTime"; }
        }
    }
}
