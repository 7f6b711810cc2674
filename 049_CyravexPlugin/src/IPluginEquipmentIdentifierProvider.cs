namespace Cyravex.Plugin;

/// <summary>
/// Provides the equipment identifier display mode for an identifiable.
/// </summary>
public interface IPluginEquipmentIdentifierProvider
{
    /// <summary>
    /// Gets the <see cref="EquipmentIdentifierDisplayMode"/> for the identifiable.
    /// </summary>
    /// <param name="identifiable">The identifiable.</param>
    EquipmentIdentifierDisplayMode GetDisplayMode(IReadOnlyAccessor identifiable);
}
