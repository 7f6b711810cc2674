/*
 * Declares an exception type whose three constructors pass message and cause straight to the base
 * Exception.
 */
using System;

namespace Cyravex.SelectionTool.Platform.Version
{
    public class PatchFactoryException : Exception
    {
        public PatchFactoryException() : base()
        {
        }

        public PatchFactoryException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException, so its stack trace survives wrapping.
        /// </summary>
        public PatchFactoryException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
