using System;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>Indicates that an attempt was made to create an account with a name that is the same as an existing account.</summary>
    public class DuplicateUsernameException : Exception
    {
        /// <summary>Constructor. Initializes a new instance of DuplicateUsernameException</summary>
        public DuplicateUsernameException()
            : base()
        {
        }
    }
}
