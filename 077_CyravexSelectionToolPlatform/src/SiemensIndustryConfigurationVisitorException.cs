/*
 * Declares an exception type with three constructors: no arguments, a message, or a message with a
 * cause. Each one passes its arguments to Exception unchanged.
 */
using System;

namespace Cyravex.SelectionTool.Platform
{
    public class SiemensIndustryConfigurationVisitorException : Exception
    {
        public SiemensIndustryConfigurationVisitorException()
        {
        }

        public SiemensIndustryConfigurationVisitorException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The cause is kept as InnerException, so its own message and stack trace stay available.
        /// </summary>
        public SiemensIndustryConfigurationVisitorException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
