/*
 * Exception that pairs a descriptive message with the underlying error that caused it.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;

public class PopupConfiguratorException : Exception
{
    public PopupConfiguratorException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
