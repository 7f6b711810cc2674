/*
 * Exception subclass whose three constructors pass nothing, a message, or a message plus an inner
 * cause straight to the base Exception.
 */
using System;

namespace Cyravex.SelectionTool.Platform.File;

public class ExportFileXmlSerializerException : Exception
{
    public ExportFileXmlSerializerException()
    {
    }

    public ExportFileXmlSerializerException(string message) : base(message)
    {
    }

    public ExportFileXmlSerializerException(string message, Exception inner) : base(message, inner)
    {
    }
}
