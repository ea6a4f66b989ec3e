using System.Text;
using System.Resources;
using System.Linq.Expressions;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Common
{
    /// <summary>
    /// Encapsulates the information for a single validation error.
    /// </summary>
    public class ValidationError
    {
        /// <summary>
        /// Gets or sets the data validation error code.
        /// </summary>
        public ValidationErrorReason Reason { get; private set; }

        /// <summary>
        /// Gets the name of the property that caused this validation error.
        /// </summary>
        public string OffendingProperty { get; private set; }

        /// <summary>
        /// Gets the message returned for this validation error.
        /// </summary>
        public string Message
        {
            get
            {
                // The resource key is the enum member name, so renaming a ValidationErrorReason
                // member needs a matching resource entry.
                string formatString = ValidationErrors.ResourceManager.GetString( Reason.ToString() );
                if( formatString == null )
                {
                    // A reason with no resource string gives an empty message rather than
                    // throwing.
                    return "";
                }
                else
                {
                    return string.Format( formatString, GetFormattingObjects() ); 
                }
            }
        }

        /// <summary>
        /// Supplies the range bounds for the {0} and {1} placeholders in the retention messages.
        /// For example, days gives 0 to 9999 and archive days gives 365 to 9999.
        /// </summary>
        private object[] GetFormattingObjects()
        {
            switch( Reason )
            {                
                case ValidationErrorReason.RetentionOnlineDaysNumberInvalid:
                    return new object[] { Retention.MinOnlineDays, Retention.MaxOnlineDays };
                case ValidationErrorReason.RetentionOnlineCopiesNumberInvalid:                    
                    return new object[] { Retention.MinOnlineCopies, Retention.MaxOnlineCopies };
                case ValidationErrorReason.RetentionArchiveDaysNumberInvalid:
                    return new object[] { Retention.MinArchiveDays, Retention.MaxArchiveDays };
                // Other reasons get no arguments, so their resource strings must not contain
                // placeholders, or string.Format throws FormatException.
                default:
                    return new object[] { };
            }
        }

        internal ValidationError(ValidationErrorReason reason, string offendingProperty)
        {
            this.Reason = reason;
            this.OffendingProperty = offendingProperty;
        }
    }        
}
