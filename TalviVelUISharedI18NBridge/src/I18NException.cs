/*
 * Declares an exception type whose constructors pass message and cause straight to
 * ApplicationException.
 */
using System;

namespace TalviVel.UI.Shared.I18NBridge {
    public class I18NException : ApplicationException {
        public I18NException() {}
        public I18NException(string message) : base(message) {}
        /// <summary>
        /// The base class exposes inner as InnerException, keeping the original failure.
        /// </summary>
        public I18NException(string message, Exception inner) : base(message, inner) {}
    }
}
