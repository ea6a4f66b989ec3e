/*
 * Tests whether text contains a GUID in the 8-4-4-4-12 hex form, returning false for null or empty
 * text.
 */
using System;
using System.Text.RegularExpressions;

namespace TalviVel.Utility
{
    public class GuidHelper
    {
        /// <summary>
        /// Determines if the given string is a guid
        /// </summary>
        /// <param name="stringValue"></param>
        /// <returns></returns>
        public static bool IsGuid(string stringValue)
        {
            string pattern = @"[a-fA-F0-9]{8}(-[a-fA-F0-9]{4}){3}-[a-fA-F0-9]{12}";
            if (String.IsNullOrEmpty(stringValue))
                return false;
            Regex rexPattern = new Regex(pattern);
            // The pattern is not anchored, so it matches anywhere; a GUID in braces or inside
            // longer text also returns true.
            return rexPattern.IsMatch(stringValue);
        }
    }
}
