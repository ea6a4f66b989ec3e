/*
 * Models named string settings exchanged with the agent through PreferenceDto. Each subclass fixes
 * its name and default and supplies its own Validate rule. CreatePreference maps a name to its
 * subclass, matching case-insensitively, and assigns the value without checking it. Callers are
 * expected to call Validate before ToDataTransferObject. The extension method validates a whole
 * list in order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Preferences
{
    /// <summary>
    /// An AbstractPreference represents name-value pairs that are stored on the server.  These
    /// such pairs control most of the features on the server.
    /// </summary>
    [Serializable]
    public abstract class AbstractPreference : BusinessObject
    {
        /// <summary>
        /// Name of the preference on the agent.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Value of the preference on the agent.  Must be valid as far as the client code can tell.
        /// If it is invalid, server or agent code may behave badly or crash in unexpected ways.
        /// </summary>
        public String Value { get; set; }


        /// <summary>
        /// Must call Validate() before calling ToDataTransferObject().
        /// </summary>
        public abstract void Validate();

        protected AbstractPreference()
        {
        }

        /// <summary>
        /// Copies Name and Value verbatim. No validation happens here, so an invalid Value is sent
        /// as-is if Validate was skipped.
        /// </summary>
        public PreferenceDto ToDataTransferObject()
        {
            return new PreferenceDto()
                {
                    Name = this.Name,
                    Value = this.Value
                };
        }

        /// <summary>
        /// Takes name and value from the DTO and delegates to the string overload below.
        /// </summary>
        public static AbstractPreference CreatePreference(PreferenceDto preferenceDto)
        {
            return CreatePreference(preferenceDto.Name, preferenceDto.Value);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public static AbstractPreference CreatePreference(string name, string value)
        {
            AbstractPreference preference;
            if (name.ToUpperInvariant() == AllowRetentionModificationsForDAPreference.PreferenceName.ToUpperInvariant())
            {
                preference = new AllowRetentionModificationsForDAPreference { Value = value };
            }
            else if (name.ToUpperInvariant() == AllowedSpecialCharactersPreference.PreferenceName.ToUpperInvariant())
            {
                preference = new AllowedSpecialCharactersPreference { Value = value };
            }
            else if (name.ToUpperInvariant() == ComplexPasswordPreference.PreferenceName.ToUpperInvariant())
            {
                preference = new ComplexPasswordPreference { Value = value };
            }
            else if (name.ToUpperInvariant() == LockoutTimePreference.PreferenceName.ToUpperInvariant())
            {
                preference = new LockoutTimePreference { Value = value };
            }
            else if (name.ToUpperInvariant() == MaximumLoginFailsPreference.PreferenceName.ToUpperInvariant())
            {
                preference = new MaximumLoginFailsPreference { Value = value };
            }
            else if (name.ToUpperInvariant() == MinimumLowercaseCharactersPreference.PreferenceName.ToUpperInvariant())
            {
                preference = new MinimumLowercaseCharactersPreference { Value = value };
            }
            else if (name.ToUpperInvariant() == MinimumNumericCharactersPreference.PreferenceName.ToUpperInvariant())
            {
                preference = new MinimumNumericCharactersPreference { Value = value };
            }
            else if (name.ToUpperInvariant() == MinimumPasswordLengthPreference.PreferenceName.ToUpperInvariant())
            {
                preference = new MinimumPasswordLengthPreference { Value = value };
            }
            else if (name.ToUpperInvariant() == MinimumSpecialCharactersPreference.PreferenceName.ToUpperInvariant())
            {
                preference = new MinimumSpecialCharactersPreference { Value = value };
            }
            else if (name.ToUpperInvariant() == MinimumUppercaseCharactersPreference.PreferenceName.ToUpperInvariant())
            {
                preference = new MinimumUppercaseCharactersPreference { Value = value };
            }
            else if (name.ToUpperInvariant() == PasswordAgePreference.PreferenceName.ToUpperInvariant())
            {
                preference = new PasswordAgePreference { Value = value };
            }
            else if (name.ToUpperInvariant() == PasswordReuseHistoryPreference.PreferenceName.ToUpperInvariant())
            {
                preference = new PasswordReuseHistoryPreference { Value = value };
            }
            else if (name.ToUpperInvariant() == SessionTimeoutTimePreference.PreferenceName.ToUpperInvariant())
            {
                preference = new SessionTimeoutTimePreference { Value = value };
            }
            else
            {
                throw new PreferenceBusinessException(PreferenceBusinessException.PreferenceReason.InvalidPreferenceName, new ArgumentException(name));
            }
            return preference;
        }
    }

    public static class PreferenceListExtentions
    {
        /// <summary>
        /// Validates in enumeration order and stops at the first failure. Preferences after the one
        /// that throws are not checked.
        /// </summary>
        public static void Validate(this IEnumerable<AbstractPreference> preferenceList)
        {
            foreach (AbstractPreference preference in preferenceList)
            {
                preference.Validate();
            }
        }
    }
}
