/*
 * Exception type whose constructors pass any message and inner exception straight to
 * System.Exception without adding state.
 */
using System;

namespace Cyravex.SelectionTool.Platform.Siemens.Mall
{
    public class Ca01Exception : Exception
    {
        public Ca01Exception()
        {
        }

        public Ca01Exception(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception available through InnerException.
        /// </summary>
        public Ca01Exception(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
