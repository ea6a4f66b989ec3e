using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace TalviVel.UI.Shared.Business.Common
{
    /// <summary>
    /// Encapsulates the information for a validation context, and allows to add validation errors to it.
    /// </summary>
    public class ValidationContext
    {        
        /// <summary>
        /// Errors are kept in the order they were added and then handed on as one list to the
        /// exception.
        /// </summary>
        private List<ValidationError> Errors { get; set; }

        /// <summary>
        /// Initializes a new instance of the ValidationContext class.
        /// </summary>
        public ValidationContext()
        {
            this.Errors = new List<ValidationError>();
        }
                
        /// <summary>
        /// Adds a validation error to this context based on the specified reason.
        /// </summary>
        /// <param name="reason">The validation reason.</param>
        public void AddValidationError( ValidationErrorReason reason )
        {
            // Records an error with no offending property; OffendingProperty stays null.
            Errors.Add( new ValidationError( reason, null ) );
        }

        /// <summary>
        /// Adds a validation error to this context based on the specified reason.
        /// </summary>
        /// <param name="reason">The validation reason.</param>
        /// <param name="offendingPropertyLambda">A lambda expression that specifies the property that must be validated.</param>
        public void AddValidationError<T>( ValidationErrorReason reason, Expression<Func<T>> offendingPropertyLambda )
        {
            // Only a direct member access such as () => obj.Prop passes. A field, a method call or
            // a boxed conversion (a UnaryExpression body) throws.
            MemberExpression propertyExpression = offendingPropertyLambda.Body as MemberExpression;
            if (propertyExpression == null || propertyExpression.Member.MemberType != System.Reflection.MemberTypes.Property)
            {
                throw new ArgumentException( "You must pass a lambda in the form '() => object.Property' " );
            }

            // Only the member name is kept, not the owning object, so two objects with the same
            // property name look alike.
            Errors.Add( new ValidationError( reason, propertyExpression.Member.Name ) );
        }

        /// <summary>
        /// Throws a ValidationBusinessException if errors exist in this validation context.
        /// </summary>
        public void ThrowIfErrors()
        {
            // An empty context returns without throwing, so calling this when nothing went wrong
            // is harmless.
            if( Errors.Count > 0 )
            {
                // The exception is given this context's own list, so errors added later also show
                // up in the exception.
                throw new ValidationBusinessException( Errors );
            }
        }
    }
}
