// IRack: the plug-in's writable view of a rack (missing from the first commit; 016's RackAccessor implements it).
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a rack with write access.
/// </summary>
[PublicAPI]
public interface IRack : IReadOnlyRack, IArticle
{
}
