/*
 * Exception subclass whose three constructors pass any message and inner exception unchanged to
 * Exception.
 */
using System;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly.
    /// </summary>
    class RuntimeOptionsException : Exception
    {
        public RuntimeOptionsException()
        {
        }

        public RuntimeOptionsException(string message)
            : base(message)
        {
        }

        public RuntimeOptionsException(string message, Exception inner)
            : base(message, inner)
        {
        }

    }
}
