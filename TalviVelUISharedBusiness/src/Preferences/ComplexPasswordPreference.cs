/*
 * Boolean preference stored as text that defaults to true. Validate accepts any string that
 * Boolean.TryParse reads, so "true", "False" and other casings pass. Null or any other text is
 * logged and rejected with InvalidPreferenceValue.
 */
using System;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.Business.Preferences
{
    /// <summary>
    /// Value should be true or false.
    /// </summary>
    public class ComplexPasswordPreference : AbstractPreference
    {
        public static String PreferenceName
        {
            get { return "ComplexPassword"; }
        }

        protected bool Default
        {
            get { return true; }
        }

        public override String Name
        {
            get { return PreferenceName; }
        }

        public ComplexPasswordPreference()
        {
            // Boolean.ToString yields "True", which passes the same TryParse check in Validate.
            Value = Default.ToString();
        }

        public override void Validate()
        {
            bool preferenceValue;
            if (!Boolean.TryParse(Value, out preferenceValue))
            {
                LogManager.Logger.Error("Preference ComplexPassword given invalid value of {0}; valid values are true or false", Value);
                throw new PreferenceBusinessException(PreferenceBusinessException.PreferenceReason.InvalidPreferenceValue, new ArgumentException("ComplexPassword: " + Value));
            }
        }
    }
}
