/*
 * Integer preference accepting 1 through 999 inclusive, defaulting to 5. Range checking comes from
 * AbstractMinMaxIntPreference.
 */
namespace TalviVel.UI.Shared.Business.Preferences
{
    /// <summary>
    /// Value should be an integer between 1 and 999.
    /// </summary>
    public class MaximumLoginFailsPreference : AbstractMinMaxIntPreference
    {
        public override int Minimum
        {
            get { return 1; }
        }

        public override int Maximum
        {
            get { return 999; }
        }

        /// <summary>
        /// Must stay within 1 through 999, or a freshly built instance fails its own Validate.
        /// </summary>
        protected override int Default
        {
            get { return 5; }
        }

        public override string Name
        {
            get { return PreferenceName; }
        }

        public static string PreferenceName
        {
            get { return "MaximumLoginFails"; }
        }
    }
}
