using System;
using System.Linq;
using System.Text;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// This class contains methods for dealing with edge cases
    /// that the old UI dealt with. The idea with this class is to
    /// take out extraneous logic into logically titled
    /// functions and remove it from broader logic.
    /// </summary>
    class Shim
    {
        /// <summary>
        /// If the user selected a different Exchange 2007 server, just fix the start location to use that display name
        /// </summary>
        /// <param name="startLocation">Start location of the selected job definition node</param>
        /// <param name="displayName">New display name for selected server</param>
        internal static string FixExchange2007ServerStartLocation(string startLocation, string displayName)
        {
            // Only the final occurrence of the last section is swapped, so identical text earlier in
            // the path stays as it is.
            var last = SoapHelper.GetLastSection(startLocation);
            var index = startLocation.LastIndexOf(last, StringComparison.Ordinal);
                
            return startLocation.Substring(0, index) + displayName + startLocation.Substring(index + last.Length);
        }

        internal static string FixSQL2012InstanceName(string displayPath)
        {
            // Text between "Instance=" and the first ';' in the whole path, e.g. "Instance=abc;x"
            // gives start 9, end 12, "abc". The marker must precede every ';', or the length goes
            // negative and Substring throws.
            int start = displayPath.IndexOf("Instance=") + "Instance=".Length;
            int end = displayPath.IndexOf(";");
            return DecodeFrom64(displayPath.Substring(start, end - start));
        }

        private static string DecodeFrom64(string encodedData)
        {
            System.Text.Decoder decoder = new System.Text.UTF8Encoding().GetDecoder();
            // Throws FormatException when the text is not valid Base64.
            byte[] todecode_byte = Convert.FromBase64String(encodedData);
            // Counting first sizes the char array exactly for the UTF-8 result.
            int charCount = decoder.GetCharCount(todecode_byte, 0, todecode_byte.Length);
            char[] decoded_char = new char[charCount];
            decoder.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
            string result = new String(decoded_char);
            return result;
        }
    }
}
