using System;

namespace Cyravex
{
    /// <summary>
    /// Represents an error when the value is out of underlying range.
    /// </summary>
    public class OutOfRangeException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutOfRangeException" /> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public OutOfRangeException(String message)
            : base(message)
        {
        }
    }
}
