/*
 * Exception for dialog service failures, with constructors taking nothing, a message, or a message
 * and inner exception.
 */
using System;

namespace Cyravex.Base.Windows.Prism.Dialogs;

public class DialogServiceException : Exception
{
    public DialogServiceException()
    {
    }

    public DialogServiceException(string message) : base( message)
    {
    }

    public DialogServiceException(string message, Exception inner) : base( message, inner )
    {
    }
}
