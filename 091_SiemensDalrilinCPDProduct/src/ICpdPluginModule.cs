using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product;

/// <summary>
/// Base interface for all Plugin modules provided by product specific plugins
/// </summary>
public interface ICpdPluginModule
{
    /// <summary>
    /// Returns self as PluginModule
    /// </summary>
    public PluginModule AsPluginModule() => (PluginModule)this;
}
