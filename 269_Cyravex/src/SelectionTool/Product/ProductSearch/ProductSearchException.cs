/*
 * Distinct exception type that callers can catch on its own; it adds nothing beyond the usual
 * three base Exception constructors.
 */
using System;

namespace Cyravex.SelectionTool.Product.ProductSearch
{
    public class ProductSearchException : Exception
    {
        public ProductSearchException()
        {
        }

        public ProductSearchException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException.
        /// </summary>
        public ProductSearchException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
