/*
 * Base for preferences whose string Value must parse as an integer within an inclusive range.
 * Subclasses supply Minimum, Maximum and Default. The constructor seeds Value from Default, and
 * Validate parses Value and checks the range, logging and throwing PreferenceBusinessException on
 * failure. For example, a Value of "5" where Minimum is 6 parses, fails the range test, is logged,
 * and throws.
 */
using System;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.Business.Preferences
{
    /// <summary>
    /// Class that helps with preferences that must be integers that are within a certain range.
    /// </summary>
    public abstract class AbstractMinMaxIntPreference : AbstractPreference
    {
        public abstract int Minimum { get; }
        public abstract int Maximum { get; }

        protected abstract int Default { get; }


        public override void Validate()
        {
            int preferenceValue = VerifyInt(Value);
            // Both bounds are inclusive, so values equal to Minimum or Maximum pass.
            if (preferenceValue < Minimum || preferenceValue > Maximum)
            {
                LogManager.Logger.Error("Preference {3} given invalid value of {0}; range is {1} to {2}", preferenceValue, Minimum, Maximum, Name);
                throw new PreferenceBusinessException(PreferenceBusinessException.PreferenceReason.InvalidPreferenceValue, new ArgumentException(string.Format("{0}: {1}", Name, preferenceValue)));
            }
        }

        protected AbstractMinMaxIntPreference()
        {
            // Default is read through a virtual call before the subclass constructor runs. This
            // works because every shown Default returns a constant or Minimum.
            Value = Default.ToString();
        }

        private static int VerifyInt(string value)
        {
            int preferenceValue;
            // Null, blank, non-numeric and out-of-int-range strings all fail TryParse and throw
            // here, before the range check.
            if (!int.TryParse(value, out preferenceValue))
            {
                throw new PreferenceBusinessException(PreferenceBusinessException.PreferenceReason.InvalidPreferenceValue, new ArgumentException(value));
            }
            return preferenceValue;
        }
    }
}
