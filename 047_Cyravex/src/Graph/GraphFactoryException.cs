/*
 * A distinct exception type with no state of its own; every constructor hands its message and
 * inner exception straight to Exception, so callers can catch it by type.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Graph
{
    [Serializable]
    public class GraphFactoryException : Exception
    {
        public GraphFactoryException()
        {
        }

        public GraphFactoryException(string message) : base(message)
        {
        }

        public GraphFactoryException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization infrastructure calls this to rebuild an instance from stored data, as the
        /// Serializable attribute requires.
        /// </summary>
        protected GraphFactoryException(
          SerializationInfo info,
          StreamingContext context) : base(info, context)
        {
        }
    }
}
