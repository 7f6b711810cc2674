/*
 * Exception type for the rule namespace, offering the usual message and inner-exception
 * constructors alongside the protected serialization constructor that the Serializable attribute
 * calls for.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Rule
{
    [Serializable]
    public class FactSenderRecordingStrategyException : Exception
    {
        public FactSenderRecordingStrategyException()
        {
        }

        public FactSenderRecordingStrategyException(string message) : base(message)
        {
        }

        public FactSenderRecordingStrategyException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Rebuilds an instance from SerializationInfo during deserialization and passes both
        /// arguments straight to the base Exception.
        /// </summary>
        protected FactSenderRecordingStrategyException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
