using System;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>Indicates that an attempt was made to change an account from being a non-external (standard) to an external account.</summary>
    public class CannotChangeNonExternalUserToExternalUserException : Exception
    {
        /// <summary>Constructor. Initializes a new instance of CannotChangeNonExternalUserToExternalUserException</summary>
        public CannotChangeNonExternalUserToExternalUserException()
            : base()
        {
        }
    }
}
