namespace Cyravex.Plugin;

/// <summary>
/// Provides extensible group types.
/// </summary>
public interface IPluginExtensibleGroupTypeProvider
{
    /// <summary>
    /// Gets a list of extensible group types.
    /// </summary>
    IEnumerable<ExtensibleGroupType> GetExtensibleGroupTypes();
}
