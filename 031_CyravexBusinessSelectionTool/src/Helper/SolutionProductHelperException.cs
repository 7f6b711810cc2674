/*
 * Defines a serializable exception type for the helper namespace, offering the standard empty,
 * message and message-plus-inner constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Helper
{
    [Serializable]
    public class SolutionProductHelperException : Exception
    {
        public SolutionProductHelperException()
        {
        }
        public SolutionProductHelperException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Wraps an underlying failure so its stack trace stays reachable through InnerException.
        /// </summary>
        public SolutionProductHelperException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Called by the runtime formatter when rebuilding the exception from serialized data.
        /// </summary>
        protected SolutionProductHelperException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
