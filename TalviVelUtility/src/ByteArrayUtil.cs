/*
 * Converts between hex strings and byte arrays and compares two arrays byte by byte. Hex output is
 * lowercase and colon-separated unless the caller passes false.
 */
using System;
using System.Text;

using System.IO;

namespace TalviVel.Utility
{
	public static class ByteArrayUtil
	{
		public static byte[] ConvertHexStringToByteArray(string sHexString)
		{
			using (MemoryStream memStream = new MemoryStream())
			{
				// Reads two characters per byte, so "0aff" gives {0x0A, 0xFF}; an odd-length
				// string throws when it indexes past the last character.
				for (int i = 0; i < sHexString.Length; i += 2)
				{
					byte b = Convert.ToByte(sHexString[i] + "" + sHexString[i + 1], 16);
					memStream.WriteByte(b);
				}

				return memStream.ToArray();
			}
		}

		public static string ConvertByteArrayToHexString(byte[] abyBuffer)
		{
			return ConvertByteArrayToHexString(abyBuffer, true);
		}

		public static string ConvertByteArrayToHexString(byte[] abyBuffer, bool bIncludeColons)
		{
			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < abyBuffer.Length; i++)
			{
				sb.Append(abyBuffer[i].ToString("x2"));
                if (bIncludeColons)
                {
                    sb.Append(":");
                }
			}

            // A colon follows every byte, so the last one is trimmed: {0x0A, 0xFF} gives "0a:ff".
            // An empty array returns an empty string.
            if (bIncludeColons && sb.Length > 0)
            {
                return sb.ToString().Substring(0, sb.Length - 1);
            }
            else
            {
                return sb.ToString();
            }
		}

		public static bool CompareByteArrays(byte[] abyOne, byte[] abyTwo)
		{
			// Arrays of different lengths are unequal without their contents being checked, and
			// the loop stops at the first differing byte.
			if (abyOne.Length == abyTwo.Length)
			{
				for (int iCount = 0; iCount < abyOne.Length; iCount++)
				{
					if (abyOne[iCount] != abyTwo[iCount])
					{	
						return false;
					}
				}		
				return true;
			}
			return false;
		}
	}
}
