using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a rack with read-only access.
/// </summary>
[PublicAPI]
public interface IReadOnlyRack : IReadOnlyArticle
{
    /// <summary>
    /// Gets the list of slots.
    /// </summary>
    IEnumerable<IReadOnlySlot> GetSlots();
}
