using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a slot with read-only access.
/// </summary>
[PublicAPI]
public interface IReadOnlySlot : IReadOnlyPropertyContainer, IReadOnlyAccessor
{
    /// <summary>
    /// Gets the plugged article.
    /// </summary>
    IReadOnlyArticle? GetPluggedArticle();

    /// <summary>
    /// Gets the position of the slot.
    /// </summary>
    int Position { get; }
}
