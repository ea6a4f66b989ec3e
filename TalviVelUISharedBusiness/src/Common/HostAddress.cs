using System;

namespace TalviVel.UI.Shared.Business.Common
{
    /// <summary>
    /// A host name or IP address. Two addresses are equal when their text is, ignoring case.
    /// </summary>
    [Serializable]
    public class HostAddress
    {
        private readonly string address;

        public HostAddress(string address)
        {
            this.address = address;
        }

        /// <summary>
        /// True for a DNS host name or an IPv4 or IPv6 address.
        /// </summary>
        public bool IsValid
        {
            get { return Uri.CheckHostName(this.address) != UriHostNameType.Unknown; }
        }

        public override bool Equals(object obj)
        {
            HostAddress that = obj as HostAddress;
            return that != null && string.Equals(this.address, that.address, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return this.address == null ? 0 : this.address.ToUpperInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return this.address;
        }
    }
}
