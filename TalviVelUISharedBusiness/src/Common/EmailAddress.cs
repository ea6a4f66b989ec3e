using System;
using System.Net.Mail;

namespace TalviVel.UI.Shared.Business.Common
{
    /// <summary>
    /// An e-mail address as entered.
    /// </summary>
    [Serializable]
    public class EmailAddress
    {
        private readonly string address;

        public EmailAddress(string address)
        {
            this.address = address;
        }

        /// <summary>
        /// True when the text is a single address with no display name.
        /// </summary>
        public bool IsValid
        {
            get
            {
                try
                {
                    return new MailAddress(this.address).Address == this.address;
                }
                catch (ArgumentException)
                {
                    return false;
                }
                catch (FormatException)
                {
                    return false;
                }
            }
        }

        public override string ToString()
        {
            return this.address;
        }
    }
}
