// CommandException, CommandServiceException: a command that can't run on the current solution, and a command the
// command service can't create (missing from the first commit).
using System;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Exceptions
{
    public class CommandException : Exception
    {
        public CommandException(string message) : base(message)
        {
        }

        public CommandException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

namespace Cyravex.Base.Prism.SelectionTool.Commands
{
    public class CommandServiceException : Exception
    {
        public CommandServiceException(string message) : base(message)
        {
        }

        public CommandServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
