/*
 * A serializable Exception subclass with no members of its own; each constructor passes its
 * arguments to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.XGraph
{
    [Serializable]
    public class XGraphException : Exception
    {
        public XGraphException()
        {
        }

        public XGraphException(string message) : base(message)
        {
        }

        public XGraphException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Runtime serialization calls this constructor when rebuilding the exception from stored
        /// data.
        /// </summary>
        protected XGraphException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
