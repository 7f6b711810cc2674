/*
 * An Exception subclass that adds no fields or behaviour; its public constructors only forward the
 * message and optional inner exception to the base class.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Graph
{
    [Serializable]
    public class GraphXmlSerializerException : Exception
    {
        public GraphXmlSerializerException()
        {
        }

        public GraphXmlSerializerException(string message) : base(message)
        {
        }

        public GraphXmlSerializerException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// When a serialized instance is read back, this constructor runs and the base class
        /// restores the message and inner exception from info.
        /// </summary>
        protected GraphXmlSerializerException(
          SerializationInfo info,
          StreamingContext context) : base(info, context)
        {
        }
    }
}
