using System;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>Indicates that an attempt was made to change an account from being an external to a non-external (standard) account.</summary>
    public class CannotChangeExternalUserToNonExternalUserException : Exception
    {
        /// <summary>Constructor. Initializes a new instance of CannotChangeExternalUserToNonExternalUserException</summary>
        public CannotChangeExternalUserToNonExternalUserException()
            : base()
        {
        }
    }
}
