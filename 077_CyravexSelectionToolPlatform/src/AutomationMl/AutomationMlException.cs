/*
 * Declares an internal exception type with no members of its own, forwarding any message and inner
 * exception to Exception.
 */
using System;

#pragma warning disable CA1032

namespace Cyravex.SelectionTool.Platform.AutomationMl
{
    internal class AutomationMlException : Exception
    {
        public AutomationMlException() { }
        public AutomationMlException(string message) : base(message) { }
        /// <summary>
        /// Keeps the causing exception as InnerException so a lower-level failure can be wrapped.
        /// </summary>
        public AutomationMlException(string message, Exception inner) : base(message, inner) { }
    }
}
