/*
 * Declares a distinct Exception subtype that callers can catch on its own; each constructor only
 * forwards to the matching base constructor.
 */
using System;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration
{
    public class IndustryConfigurationException : Exception
    {
        public IndustryConfigurationException()
        {
        }

        public IndustryConfigurationException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception available through InnerException.
        /// </summary>
        public IndustryConfigurationException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
