/*
 * Exception that carries a Title string alongside its message.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;

public class HwConfigCannotExportException : Exception
{
    public string Title { get; }

    public HwConfigCannotExportException(string message, string title) : base(message)
    {
        this.Title = title;
    }
}
