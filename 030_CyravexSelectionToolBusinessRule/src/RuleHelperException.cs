/*
 * Declares an Exception subclass with no added state; each constructor only passes its arguments
 * to the matching base constructor.
 */
using System;

namespace Cyravex.SelectionTool.Business.Rules
{
    public class RuleHelperException : Exception
    {
        public RuleHelperException() : base()
        {

        }

        public RuleHelperException(string message) : base(message)
        {

        }

        /// <summary>
        /// Passing the cause as inner keeps its stack trace reachable through InnerException.
        /// </summary>
        public RuleHelperException(string message, Exception inner) : base(message, inner)
        {

        }
    }
}
