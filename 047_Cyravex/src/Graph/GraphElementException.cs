/*
 * An exception type for graph element errors that adds no members of its own and passes each
 * constructor's arguments to the matching Exception constructor.
 */
using System;

namespace Cyravex.Graph
{
    /// <summary>
    /// Creates Exceptions for graph elements
    /// </summary>
    [System.Serializable]
    public class GraphElementException : Exception
    {
        public GraphElementException() : base () {}
        public GraphElementException(string message) : base(message){}
        public GraphElementException(string message, System.Exception inner) : base(message, inner) { }
        /// <summary>
        /// Serialization constructor that rebuilds the exception from the stored info and context
        /// through the base class.
        /// </summary>
        protected GraphElementException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
