/*
 * Looks up display text for an enum value in the Enumerators resources, using a key such as
 * "Color_Red" built from type and member names.
 */
using System;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business
{
    public class EnumTextProvider
    {
        public static string GetText(Type enumType, int enumValue)
        {
            string stringType = Enum.GetName(enumType, enumValue);
            string key = string.Format("{0}_{1}", enumType.Name, stringType);
            return Enumerators.ResourceManager.GetString(key);
        }
    }
}
