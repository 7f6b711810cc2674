/*
 * A second XGraph exception type, built like the serializer one: four constructors that only
 * forward to Exception.
 */
using System;
using System.Runtime.Serialization;
namespace Cyravex.XGraph
{ 
    [Serializable]

    public class XNodeException : Exception
    {
        public XNodeException()
            : base() { }

        public XNodeException(string message)
            : base(message) { }

        public XNodeException(string message, Exception inner)
            : base(message, inner) { }

        /// <summary>
        /// Deserialization constructor, needed together with the Serializable attribute for
        /// round-tripping instances.
        /// </summary>
        protected XNodeException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }


    }
}
