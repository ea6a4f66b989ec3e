using System;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>Indicates that an attempt was made to operate on an account that does not exist.</summary>
    public class UserDoesNotExistException : Exception
    {
        /// <summary>Constructor. Initializes a new instance of UserDoesNotExistException</summary>
        public UserDoesNotExistException()
            : base()
        {
        }
    }
}
