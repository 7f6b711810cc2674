// ProjectsException: the projects module's exception (missing from the first commit; ProjectItemViewModelBase throws it), like the other modules' exceptions.
using System;

namespace Cyravex.SelectionTool.Program.Modules.Projects
{
    /// <summary>
    /// Exception type for the projects module. It offers the usual constructors: no arguments, a
    /// message, and a message with an inner exception.
    /// </summary>
    public class ProjectsException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectsException"/> class.
        /// </summary>
        public ProjectsException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectsException"/> class.
        /// </summary>
        /// <param name="message">The exception message</param>
        public ProjectsException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectsException"/> class.
        /// </summary>
        /// <param name="message">The exception message</param>
        /// <param name="inner">The inner exception</param>
        public ProjectsException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
