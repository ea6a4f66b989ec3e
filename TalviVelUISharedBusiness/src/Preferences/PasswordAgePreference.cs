/*
 * Integer preference accepting 0 through 999 inclusive. Its default is tied to Minimum, so it
 * starts at 0.
 */
using System;

namespace TalviVel.UI.Shared.Business.Preferences
{
    public class PasswordAgePreference : AbstractMinMaxIntPreference
    {
        public override int Minimum
        {
            get { return 0; }
        }

        public override int Maximum
        {
            get { return 999; }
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
            get { return "PasswordAge"; }
        }
    }
}
