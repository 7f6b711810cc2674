/*
 * Exception type for the XGraph namespace with no members of its own; each constructor passes its
 * arguments unchanged to the matching Exception constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.XGraph
{
    [Serializable]
    public class XGraphXmlSerializerException : Exception
    {
        public XGraphXmlSerializerException()
            : base() { }

        public XGraphXmlSerializerException(string message)
            : base(message) { }

        public XGraphXmlSerializerException(string message, Exception inner)
            : base(message, inner) { }

        /// <summary>
        /// Called by the runtime when a serialized instance is deserialized, restoring message and
        /// inner exception from the stored data.
        /// </summary>
        protected XGraphXmlSerializerException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
