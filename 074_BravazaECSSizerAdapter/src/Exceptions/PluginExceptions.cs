namespace Bravaza.ECS.SizerAdapter.Exceptions;

/// <summary>
/// The plugin assembly could not be loaded or holds no type implementing the plugin interface.
/// </summary>
public class PluginLoadException : Exception
{
    public PluginLoadException(string message) : base(message)
    {
    }

    public PluginLoadException(string message, Exception innerException) : base(message, innerException)
    {
    }
}

/// <summary>
/// The plugin type was found but no instance of it could be created.
/// </summary>
public class PluginCreateException : Exception
{
    public PluginCreateException(string message) : base(message)
    {
    }

    public PluginCreateException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
