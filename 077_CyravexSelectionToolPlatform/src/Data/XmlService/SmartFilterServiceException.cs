/*
 * Exception that carries a message and, optionally, the exception that caused it.
 */
using System;

namespace Cyravex.SelectionTool.Platform.Data.XmlService
{
    public class SmartFilterServiceException : Exception
    {
        public SmartFilterServiceException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the original failure available as InnerException.
        /// </summary>
        public SmartFilterServiceException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
