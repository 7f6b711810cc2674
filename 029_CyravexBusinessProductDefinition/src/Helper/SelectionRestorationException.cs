using System;

namespace Cyravex.Business.ProductDefinition.Helper
{
    /// <summary>
    /// Exception thrown when an error occurs during the restoration of selections in the product definition.
    /// </summary>
    public class SelectionRestorationException : Exception
    {
        public SelectionRestorationException() {}

        public SelectionRestorationException(string message) : base(message) {}

        /// <summary>
        /// Keeps the original failure as InnerException so its stack trace survives when wrapped.
        /// </summary>
        public SelectionRestorationException(string message, Exception inner) : base(message, inner) {}
    }
}
