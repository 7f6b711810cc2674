/*
 * Defines an exception type that adds no members beyond the three usual constructors.
 */
using System;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness
{
    public class TiaPortalOpennessException : Exception
    {
        public TiaPortalOpennessException()
        { }
        public TiaPortalOpennessException(string message) : base(message)
        { }
        /// <summary>
        /// Keeps the causing exception as InnerException.
        /// </summary>
        public TiaPortalOpennessException(string message, Exception inner) : base(message, inner)
        { }
    }
}
