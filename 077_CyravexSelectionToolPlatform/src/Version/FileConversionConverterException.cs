/*
 * Declares an exception type in a file-scoped namespace, with the usual three constructors
 * forwarding to Exception.
 */
namespace Cyravex.SelectionTool.Platform.Version;

using System;

public class FileConversionConverterException : Exception
{
    public FileConversionConverterException()
    {
    }

    public FileConversionConverterException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Passing inner keeps the underlying failure reachable through InnerException.
    /// </summary>
    public FileConversionConverterException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
