/*
 * Exception type for validation failures; each constructor only forwards its arguments to
 * ApplicationException.
 */
using System;

namespace Brarira.Windows.Forms {
    public class ValidationException : ApplicationException {
        public ValidationException() : base() {

        }

        public ValidationException(string Message) : base(Message) {

        }

        /// <summary>
        /// Keeps the causing exception as InnerException.
        /// </summary>
        public ValidationException(string Message, Exception Inner) : base(Message, Inner) { }
       
    }
}
