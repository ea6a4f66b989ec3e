using System;
using System.Text.RegularExpressions;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.Business.Preferences
{
    /// <summary>
    /// Value is a regex that defines which special characters are used. 
    /// As of right now, we don't support unicode alphanumeric characters or the comma.
    /// </summary>
    public class AllowedSpecialCharactersPreference : AbstractPreference
    {
        /// <summary>
        /// Accepts only characters that are neither word characters nor commas, with underscore
        /// allowed back in explicitly. The empty string matches.
        /// </summary>
        public static readonly String VALID_SPECIAL_CHARACTERS_REGEX = @"^([^\w,]|_)*$";

        protected String Default
        {
            // The default contains no letters, digits or commas, so it passes Validate.
            get { return @"!@#$%^&*()_-+=[]{}\|'"":;<.>/?"; }
        }

        public AllowedSpecialCharactersPreference()
        {
            Value = Default;
        }

        public override void Validate()
        {
            // Value must not contain \w (unicode alphanumeric characters) and must not contain the comma 
            // character.  If these are included is will have adverse affects on other preferences that
            // refer to AllowedSpecialCharacters
            if (!Regex.IsMatch(Value, VALID_SPECIAL_CHARACTERS_REGEX))
            {
                LogManager.Logger.Error("Preference AllowedSpecialCharacters given invalid value of {0}; " +
                    "valid value is a regex that doesn't contain unicode alphanumeric characters and comma.", Value);
                throw new PreferenceBusinessException(PreferenceBusinessException.PreferenceReason.InvalidPreferenceValue, 
                    new ArgumentException("AllowedSpecialCharacters: " + Value));
            }
        }

        public override String Name
        {
            get { return PreferenceName; }
        }

        /// <summary>
        /// Name of the preference on the agent.
        /// </summary>
        public static String PreferenceName
        {
            get { return "AllowedSpecialCharacters"; }
        }
    }
}
