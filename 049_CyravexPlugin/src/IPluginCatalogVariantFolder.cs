using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Provides technical details of a variant folder within a plugin catalog to the plugin.
/// </summary>
[PublicAPI]
public interface IPluginCatalogVariantFolder
{
    /// <summary>
    /// The <see cref="VariantType"/> of the folder.
    /// </summary>
    VariantType Type { get; }

    /// <summary>
    /// All <see cref="PluginCatalogEntry"/> compatible after <see cref="MicroFrontendReactEventHandler.OnCatalogDataRequested"/> and <see cref="MicroFrontendReactEventHandler.OnFilterChangeRequested"/> of this type.
    /// This does not apply on an initial <see cref="MicroFrontendReactEventHandler.OnCatalogDataRequested"/>.
    /// </summary>
    IEnumerable<PluginCatalogEntry> Variants { get; }
}
