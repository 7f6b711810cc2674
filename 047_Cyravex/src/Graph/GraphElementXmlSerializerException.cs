/*
 * A serializable exception type whose constructors pass their arguments straight through to
 * Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Graph
{
    [Serializable]
    public class GraphElementXmlSerializerException:Exception
    {
        public GraphElementXmlSerializerException()
        {
        }

        public GraphElementXmlSerializerException(string message) : base(message)
        {
        }

        public GraphElementXmlSerializerException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Deserialization calls this to rebuild the exception from its stored message and inner
        /// exception; without it, the Serializable attribute would not round-trip.
        /// </summary>
        protected GraphElementXmlSerializerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
