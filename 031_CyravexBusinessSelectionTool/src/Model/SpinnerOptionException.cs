/*
 * Exception type for spinner option errors; its constructors only pass a message, inner exception
 * or serialized state to the base Exception.
 */
namespace Cyravex.Business.SelectionTool.Model
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class SpinnerOptionException : Exception
    {
        public SpinnerOptionException()
        {
        }

        public SpinnerOptionException(string message)
            : base(message)
        {
        }

        public SpinnerOptionException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data during deserialization.
        /// </summary>
        protected SpinnerOptionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
