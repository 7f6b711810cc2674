using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Provides an interface for module selection strategies.
/// </summary>
[PublicAPI]
public interface IModuleSelectionStrategy
{
    /// <summary>
    /// Selects the appropriate <see cref="ProgramModule" /> based on the provided parameters.
    /// </summary>
    ProgramModule Select(IReadOnlyAccessor? objectToSelect = null, IReadOnlyAccessor? currentSelectedObject = null, ProgramModule? currentSelectedModule = null,
        IReadOnlyList<ProgramModule>? availableModules = null);
}
