/*
 * Exception subclass with empty, message and message-plus-inner constructors, each handing its
 * arguments unchanged to Exception.
 */
using System;

namespace Cyravex.SelectionTool.Platform.File;

public class ImportFileXmlDeserializerException : Exception
{
    public ImportFileXmlDeserializerException()
    {
    }

    public ImportFileXmlDeserializerException(string message) : base(message)
    {
    }

    /// <summary>
    /// The wrapped cause stays reachable through InnerException.
    /// </summary>
    public ImportFileXmlDeserializerException(string message, Exception inner) : base(message, inner)
    {
    }
}
