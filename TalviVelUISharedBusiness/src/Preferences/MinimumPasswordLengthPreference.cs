/*
 * Integer preference accepting 6 through 30 inclusive, defaulting to 8. A value such as "5" parses
 * but fails the range check.
 */
namespace TalviVel.UI.Shared.Business.Preferences
{
    public class MinimumPasswordLengthPreference : AbstractMinMaxIntPreference
    {
        public override int Minimum
        {
            get { return 6; }
        }

        public override int Maximum
        {
            get { return 30; }
        }

        protected override int Default
        {
            get { return 8; }
        }

        public override string Name
        {
            get { return PreferenceName; }
        }

        public static string PreferenceName
        {
            get { return "MinimumPasswordLength"; }
        }
    }
}
