using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TalviVel.UI.Shared.Business.Common
{
    /// <summary>
    /// The business exception thrown by validation errors.    
    /// </summary>
    public class ValidationBusinessException : BusinessException<ValidationBusinessException.ValidationExceptionReasonType>
    {
        /// <summary>
        /// Defines the collection of errors that exist for this operation.
        /// </summary>
        public List<ValidationError> ValidationErrors { get; set; }

        internal ValidationBusinessException( List<ValidationError> errors )
            : base( ValidationExceptionReasonType.ValidationError )
        {
            // The list is stored as passed in, not copied.
            this.ValidationErrors = errors;
        }

        /// <summary>
        /// Overrides ToString() to append the validation errors to the outputted string.
        /// </summary>
        public override string ToString()
        {
            // With a null or empty error list the output is the same as the base ToString.
            if( ValidationErrors != null && ValidationErrors.Count > 0 )
            {
                StringBuilder builder = new StringBuilder( base.ToString() );

                builder.AppendLine().Append( "   " ).Append( ValidationErrors.Count ).Append( " Validation error(s):" );
                foreach( var error in ValidationErrors )
                {                    
                    // Errors added without a property print with an empty name before the colon.
                    builder.AppendLine().Append( "   " ).Append( error.OffendingProperty ).Append( ": " ).Append( error.Reason );
                }

                return builder.ToString();
            }
            else
            {
                return base.ToString();
            }
        }

        /// <summary>
        /// The ValidationExceptionReasonType enumeration.
        /// </summary>
        public enum ValidationExceptionReasonType
        {
            /// <summary>
            /// A validation error has occurred.
            /// </summary>
            ValidationError
        }
    }
}
