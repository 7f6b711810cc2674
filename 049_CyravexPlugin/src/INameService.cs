using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Provides a service for generating names for groups.
/// </summary>
[PublicAPI]
public interface INameService
{
    /// <summary>
    /// Creates a name for the specified group based on the given text identifier.
    /// </summary>
    string CreateName(IGroup group, string textId);
}
