/*
 * Extension method that returns the DescriptionAttribute text of an enum value, or the value's
 * name when it has no description. A struct type that is not an enum gives null. ToggleHelper uses
 * it to turn ToggleType values into stored toggle names.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace TalviVel.UI.Shared.DataAccess.Helpers
{
    /// <summary>
    /// Static class for enumeration assistance.
    /// </summary>
    public static class EnumHelper
    {
        public static string GetDescription<T>(this T enumValue)
            where T : struct, IConvertible
        {
            if(!typeof(T).IsEnum)
            {
                return null;
            }

            string description = enumValue.ToString();
            // A value with no single named member, such as combined flags or an undefined number,
            // makes GetField return null. In that case the ToString text is returned unchanged.
            FieldInfo fi = enumValue.GetType().GetField(enumValue.ToString());

            if (fi != null)
            {
                object[] attributes = fi.GetCustomAttributes(typeof(DescriptionAttribute), true);
                if (attributes != null && attributes.Length > 0)
                {
                    description = ((DescriptionAttribute)attributes[0]).Description;
                }
            }

            return description;
        }
    }
}
