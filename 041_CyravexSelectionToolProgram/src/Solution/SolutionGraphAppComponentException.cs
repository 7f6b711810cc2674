/*
 * Gives the solution graph app component code its own exception type, which callers can catch
 * apart from other exceptions, with the usual message and inner-exception constructors.
 */
using System;

namespace Cyravex.SelectionTool.Program.Solution
{
    public class SolutionGraphAppComponentException : Exception
    {
        public SolutionGraphAppComponentException()
        {
        }

        public SolutionGraphAppComponentException(string message) : base(message)
        {
        }

        public SolutionGraphAppComponentException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
