/*
 * Declares an exception type whose constructors just forward an optional message and cause to
 * Exception.
 */
using System;

namespace Cyravex.SelectionTool.Platform.Product {
    public class XmlProductServiceException : Exception {
        public XmlProductServiceException() {
        }
        public XmlProductServiceException(String message) : base(message) {
        }
        /// <summary>
        /// Wraps the causing exception so it stays reachable through InnerException.
        /// </summary>
        public XmlProductServiceException(String message, Exception inner) : base(message, inner) {
        }
    }
}
