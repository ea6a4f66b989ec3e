/*
 * Integer preference accepting 1 through 24 inclusive. Its default is tied to Minimum, so it
 * starts at 1.
 */
using System;

namespace TalviVel.UI.Shared.Business.Preferences
{
    public class PasswordReuseHistoryPreference : AbstractMinMaxIntPreference
    {
        public override int Minimum
        {
            get { return 1; }
        }

        public override int Maximum
        {
            get { return 24; }
        }

        protected override int Default
        {
            get { return Minimum; }
        }

        public override String Name
        {
            get { return PreferenceName; }
        }

        public static String PreferenceName
        {
            get { return "PasswordReuseHistory"; }
        }
    }
}
