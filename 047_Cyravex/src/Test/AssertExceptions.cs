/*
 * Exception types thrown by the test assertion helpers. Every one of them derives from
 * AssertException, so a caller can catch the base type to handle any failed assertion, while the
 * subtypes tell collection, graph, graph element and key-value pair failures apart. Only
 * AssertException and GraphAssertException also accept an inner exception.
 */
namespace Cyravex.Test
{
    /// <summary>
    /// Raised by the assertion helpers of this namespace when actual differs from expected.
    /// </summary>
    public class AssertException : Exception
    {
        public AssertException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the exception that caused the mismatch as InnerException, so the underlying
        /// failure stays available to whoever catches the assertion.
        /// </summary>
        public AssertException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class CollectionAssertException : AssertException
    {
        public CollectionAssertException(string message) : base(message)
        {
        }
    }

    public class GraphAssertException : AssertException
    {
        public GraphAssertException(string message) : base(message)
        {
        }

        public GraphAssertException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class GraphElementAssertException : AssertException
    {
        public GraphElementAssertException(string message) : base(message)
        {
        }
    }

    public class KeyValuePairAssertException : AssertException
    {
        public KeyValuePairAssertException(string message) : base(message)
        {
        }
    }
}
