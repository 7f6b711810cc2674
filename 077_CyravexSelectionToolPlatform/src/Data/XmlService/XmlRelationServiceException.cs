/*
 * Defines an exception type whose three constructors pass their arguments unchanged to the base
 * Exception.
 */
using System;

namespace Cyravex.SelectionTool.Platform.Data.XmlService
{
    public class XmlRelationServiceException : Exception
    {
        public XmlRelationServiceException() : base() { }
        public XmlRelationServiceException(string message) : base(message) { }
        /// <summary>
        /// The causing exception stays reachable through InnerException.
        /// </summary>
        public XmlRelationServiceException(string message, Exception inner) : base(message, inner) { }
    }
}
