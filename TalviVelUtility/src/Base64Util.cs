/*
 * Converts between text or raw bytes and Base64 strings using the framework Convert class,
 * treating text as UTF-8 in both directions; the private constructor stops instances, so only the
 * static methods are used.
 */
using System;
using System.Text;

namespace TalviVel.Utility
{
    public class Base64Util
    {
        private Base64Util() { }

        public static string EncodeToBase64(string sTextString)
        {
            return Convert.ToBase64String(UTF8Encoding.UTF8.GetBytes(sTextString));
        }

        public static string EncodeFromBytesToBase64(byte[] abyData)
        {
            // A null array yields null instead of reaching Convert.
            if (abyData != null)
            {
                return Convert.ToBase64String(abyData);
            }
            else
            {
                return null;
            }
        }
        
        public static string DecodeFromBase64(string sEncodedString)
        {
            byte[] abyTemp = Convert.FromBase64String(sEncodedString);
            // The decoded bytes are read as UTF-8, so this reverses EncodeToBase64.
            return UTF8Encoding.UTF8.GetString(abyTemp);
        }

        public static byte[] DecodeFromBase64ToBytes(string sEncoded)
        {
            return Convert.FromBase64String(sEncoded);
        }
    }
}
