using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Provides details about a specific group.
/// </summary>
[PublicAPI]
public interface IGroupDetails
{
    /// <summary>
    /// The display mode for equipment identifiers.
    /// </summary>
    EquipmentIdentifierDisplayMode EquipmentIdentifierDisplayMode { get; }
}
