using System;

namespace TalviVel.UI.Shared.Business.Preferences
{
    /// <summary>
    /// Value should be an integer in MINUTES between 1 and 1440 (1 minutes to 24 hours).
    /// </summary>
    public class LockoutTimePreference : AbstractMinMaxIntPreference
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
            get { return 10; }
        }

        public override String Name
        {
            get { return PreferenceName; }
        }

        public static String PreferenceName
        {
            get { return "LockoutTime"; }
        }
    }
}
