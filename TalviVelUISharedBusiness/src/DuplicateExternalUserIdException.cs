using System;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>Indicates that an attempt was made to create an external user with an ID that was used by an existing external user.</summary>
    public class DuplicateExternalUserIdException : Exception
    {
        /// <summary>Constructor. Initializes a new instance of DuplicateExternalUserIdException</summary>
        public DuplicateExternalUserIdException()
            : base()
        {
        }
    }
}
