/*
 * Exception type named for invalid curves, with the usual parameterless, message and
 * message-plus-inner constructors.
 */
using System;

namespace Shared.Common.DomainModel.Commons.Curves
{
    public class NoValidCurveException : Exception
    {
        public NoValidCurveException()
        {
        }

        public NoValidCurveException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The wrapped exception becomes InnerException, keeping the original cause and its stack
        /// trace.
        /// </summary>
        public NoValidCurveException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
