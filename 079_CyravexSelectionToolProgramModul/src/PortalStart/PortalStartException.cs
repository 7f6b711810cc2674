/*
 * Declares an exception type with no members of its own; its three constructors pass nothing, a
 * message, or a message plus an inner exception to Exception.
 */
using System;

namespace Cyravex.SelectionTool.Program.Modules.PortalStart
{
    public class PortalStartException : Exception
    {
        public PortalStartException()
        {
        }

        public PortalStartException(string message)
            : base(message)
        {
        }

        public PortalStartException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
