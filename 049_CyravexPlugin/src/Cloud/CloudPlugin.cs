using Microsoft.Extensions.DependencyInjection;

namespace Cyravex.Plugin.Cloud;

/// <summary>
/// Base class for every dynamically loaded plugin for the cloud service.
/// </summary>
[PublicAPI]
public abstract class TstPluginCloud {
    public abstract Guid Id { get;}
    
    /// <summary>
    /// Null means no watermark. Override to supply one.
    /// </summary>
    public virtual string? Watermark => null;

    /// <summary>
    /// The default registers no services.
    /// </summary>
    public virtual void Configure(IServiceCollection services) {
    }
}

[PublicAPI]
public interface IPluginGraphicsManager {
    string? GetThumbnailPath(string item);
    string? GetNormalImagePath(string item);
    string? GetCatalogImagePath(string item);

    /// <summary>
    /// The default implementation returns null, so implementers need not provide it.
    /// </summary>
    string? GetDirectImagePath(string item) => null;
}
