/*
 * Distinct exception type whose constructors only forward message and cause to Exception.
 */
using System;

namespace Cyravex.Base.Exceptions;

public class ServerFileException : Exception
{
    /// <summary>
    /// Without a message, Exception supplies its default text.
    /// </summary>
    public ServerFileException() { }
    
    public ServerFileException(string? message) : base(message) { }

    public ServerFileException(string? message, Exception? inner) : base(message, inner) { }
}
