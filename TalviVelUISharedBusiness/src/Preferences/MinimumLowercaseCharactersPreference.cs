/*
 * Integer preference accepting 0 through 30 inclusive, defaulting to 1. A value of 0 is allowed,
 * while 31 or text that is not a number is rejected by the inherited Validate.
 */
namespace TalviVel.UI.Shared.Business.Preferences
{
    /// <summary>
    /// Value should be an integer between 0 and 30.
    /// </summary>
    public class MinimumLowercaseCharactersPreference : AbstractMinMaxIntPreference
    {
        public override int Minimum
        {
            get { return 0; }
        }

        public override int Maximum
        {
            get { return 30; }
        }

        protected override int Default
        {
            get { return 1; }
        }

        public override string Name
        {
            get { return PreferenceName; }
        }

        public static string PreferenceName
        {
            get { return "MinimumLowercaseCharacters"; }
        }
    }
}
