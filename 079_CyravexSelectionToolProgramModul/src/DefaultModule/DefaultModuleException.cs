/*
 * Exception type for the default module, offering the standard parameterless, message, and
 * message-plus-inner-exception constructors.
 */
using System;

namespace Cyravex.SelectionTool.Program.Modules.DefaultModule
{
    public class DefaultModuleException : Exception
    {
        #region Constructors

        public DefaultModuleException()
        {
        }

        public DefaultModuleException(string message)
            : base(message)
        {
        }

        public DefaultModuleException(string message, Exception inner)
            : base(message, inner)
        {
        }

        #endregion Constructors
    }
}
