/*
 * Exception type with the three standard constructors; the container view model creates one only
 * to log a warning when a navigated view model is not a ModuleViewModelBase.
 */
using System;

namespace Cyravex.SelectionTool.Program.Modules.ContainerModule
{
    public class ContainerModuleException : Exception
    {
        #region Constructors

        public ContainerModuleException()
        {
        }

        public ContainerModuleException(string message)
            : base(message)
        {
        }

        public ContainerModuleException(string message, Exception inner)
            : base(message, inner)
        {
        }

        #endregion Constructors
    }
}
