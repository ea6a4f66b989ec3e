// Stand-in for the product's native message component: its error type.
using System;

namespace TalviVel.I18N
{
    public class I18NException : Exception
    {
        public I18NException(string message) : base(message)
        {
        }

        public I18NException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
