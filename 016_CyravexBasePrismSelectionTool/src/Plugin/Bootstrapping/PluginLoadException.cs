// PluginLoadException: a plug-in assembly that could not be loaded or verified (missing from the first commit).
using System;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;

public class PluginLoadException : Exception
{
    public PluginLoadException(string message) : base(message)
    {
    }

    public PluginLoadException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
