using System;

namespace Cyravex.SelectionTool.Program.Modules.Options
{
    /// <summary>
    /// Exception type for the options module. It offers the usual constructors: no arguments, a
    /// message, and a message with an inner exception.
    /// </summary>
    public class OptionsException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OptionsException"/> class.
        /// </summary>
        public OptionsException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionsException"/> class.
        /// </summary>
        /// <param name="message">The exception message</param>
        public OptionsException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionsException"/> class.
        /// </summary>
        /// <param name="message">The exception message</param>
        /// <param name="inner">The inner exception</param>
        public OptionsException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
