/*
 * Defines an exception with the standard empty, message and inner-exception constructors; unlike
 * BusinessModelException it has no Serializable mark and no serialization constructor.
 */
using System;

namespace Cyravex.Business.SelectionTool.Model.Exceptions
{
    public class IoControllerException : Exception
    {
        public IoControllerException()
        {
        }

        public IoControllerException(string message) : base(message)
        {
        }

        public IoControllerException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
