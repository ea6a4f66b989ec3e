/*
 * Integer preference accepting 1 through 30 inclusive, defaulting to its minimum of 1.
 */
namespace TalviVel.UI.Shared.Business.Preferences
{
    public class AllowRetentionModificationsForDAPreference : AbstractMinMaxIntPreference
    {
        public override int Minimum
        {
            get { return 1; }
        }

        public override int Maximum
        {
            get { return 30; }
        }

        protected override int Default
        {
            // Tied to Minimum, so changing the lower bound also changes the default.
            get { return Minimum; }
        }

        public override string Name
        {
            get { return PreferenceName; }
        }

        public static string PreferenceName
        {
            get { return "AllowRetentionModificationsForDA"; }
        }
    }
}
