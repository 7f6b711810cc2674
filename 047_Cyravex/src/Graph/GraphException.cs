namespace Cyravex.Graph
{
    using System;

    /// <summary>
    /// Exceptions.
    /// </summary>
    [Serializable]
    public class GraphException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public GraphException(string message)
            : base(message)
        {
        }
    }
}
