using Cyravex.Graph.GraphPathValues;
using System;

namespace Cyravex.Graph.GraphPathValues
{
    /// <summary>
    /// Signals that a path traversel reached a path end constant even if the 
    /// terminal flag is set to false.
    /// </summary>
    [Serializable]
    public class TerminalTermException : Exception
    {
        public TerminalTermException() { }
        public TerminalTermException(string message) : base(message) { }
        public TerminalTermException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Required with [Serializable] so deserialization can rebuild the exception; the base
        /// constructor restores message and inner exception from info.
        /// </summary>
        protected TerminalTermException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
