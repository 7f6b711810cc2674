/*
 * Exception type whose constructors only pass their arguments on to System.Exception.
 */
using System;

namespace Cyravex.Talnedor.Product.CpuAssistant
{
    public class CpuAssistantException : Exception
    {
        public CpuAssistantException() { }

        public CpuAssistantException(string message) : base(message) { }

        /// <summary>
        /// The wrapped exception stays reachable as InnerException, keeping its stack trace.
        /// </summary>
        public CpuAssistantException(string message, Exception inner) : base(message, inner) { }
    }
}
