/*
 * Declares two Exception subclasses that add no state of their own; every constructor passes its
 * message, inner exception or serialization data straight to the Exception base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Structures
{
    [Serializable]
    public class StructuredContextSerializeException : Exception
    {
        public StructuredContextSerializeException()
        {

        }

        public StructuredContextSerializeException(string message) : base(message)
        {

        }

        public StructuredContextSerializeException(string message, Exception inner) : base(message, inner)
        {

        }

        /// <summary>
        /// Called by the runtime when deserializing; the base constructor restores the message and
        /// inner exception from the stored SerializationInfo.
        /// </summary>
        protected StructuredContextSerializeException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {

        }
    }

    [Serializable]
    public class StructuredContextsPatchFactoryException : Exception
    {
        public StructuredContextsPatchFactoryException()
        {
            
        }

        public StructuredContextsPatchFactoryException(string message) : base(message)
        {

        }

        public StructuredContextsPatchFactoryException(string message, Exception inner) : base(message, inner)
        {

        }

        /// <summary>
        /// Without this constructor, deserializing an instance through the Serializable pattern
        /// fails, because the runtime looks for this signature.
        /// </summary>
        protected StructuredContextsPatchFactoryException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {

        }
    }
}
