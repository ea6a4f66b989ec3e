using System;
using System.Text;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// A string whose every character has a Windows-1252 code, so it survives the trip to
    /// components that store text in that code page.
    /// </summary>
    public class Windows1252String
    {
        private readonly string value;

        /// <summary>
        /// Throws NotSupportedException when a character has no Windows-1252 code: such a
        /// character does not come back unchanged from encoding and decoding.
        /// </summary>
        public Windows1252String(string value)
        {
            Encoding encoding = Encoding.GetEncoding(1252);
            if (encoding.GetString(encoding.GetBytes(value)) != value)
            {
                throw new NotSupportedException("The text contains characters that Windows-1252 cannot represent.");
            }

            this.value = value;
        }

        public override string ToString()
        {
            return this.value;
        }
    }
}
