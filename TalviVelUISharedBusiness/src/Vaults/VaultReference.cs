/*
 * Identifies a vault by its computer Guid with value semantics: two references built from the same
 * Guid compare equal, hash alike and print as that Guid.
 */
using System;

using TalviVel.Shared.AgentAPI.SOAP;


namespace TalviVel.UI.Shared.Business.Vaults
{
    [Serializable]
    public class VaultReference : BusinessObject
    {
        #region Fields

        private Guid vaultComputerId;
        
        #endregion
        #region Constructor

        public VaultReference(Guid vaultComputerId)
        {
            this.vaultComputerId = vaultComputerId;
        }

        #endregion

        #region Public Properties

        public Guid VaultComputerId
        {
            get { return vaultComputerId; }
        }

        #endregion        

        #region Overrides

        /// <summary>
        /// Any VaultReference, including a subclass instance, with the same Guid counts as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            VaultReference that = obj as VaultReference;

            if (that == null)
            {
                return false;
            }

            return this.vaultComputerId == that.vaultComputerId;
        }

        public static bool operator ==(VaultReference one, VaultReference two)
        {
            // The reference check comes first so null == null is true. The casts to object below
            // keep this operator from calling itself recursively.
            if (ReferenceEquals(one, two))
            {
                return true;
            }

            if (((object)one == null) || ((object)two == null))
            {
                return false;
            }

            return one.Equals(two);
        }

        public static bool operator !=(VaultReference one, VaultReference two)
        {
            // Mirrors operator == step by step, so != always gives its opposite, including when
            // either side is null.
            if (ReferenceEquals(one, two))
            {
                return false;
            }

            if (((object)one == null) || ((object)two == null))
            {
                return true;
            }

            return !(one.Equals(two));
        }

        public override int GetHashCode()
        {
            // Hashing only the Guid keeps hash codes consistent with Equals, so references work as
            // dictionary or set keys.
            return this.vaultComputerId.GetHashCode();
        }

        public override string ToString()
        {
            return this.vaultComputerId.ToString();
        }

        #endregion
    }
}
