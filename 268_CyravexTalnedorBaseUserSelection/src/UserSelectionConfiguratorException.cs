/*
 * Declares a plain Exception subclass with the usual constructors: no arguments, a message, or a
 * message with the inner exception that caused it.
 */
using System;

namespace Cyravex.Talnedor.Base.UserSelection.Engine
{
    public class UserSelectionConfiguratorException : Exception
    {
        public UserSelectionConfiguratorException()
        {
        }

        public UserSelectionConfiguratorException(string message)
            : base(message)
        {
        }

        public UserSelectionConfiguratorException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
