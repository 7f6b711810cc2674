using Cyravex.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Bei einer änderung im LinemModuleConfigurator.
/// </summary>
/// <param name="Graph">Die Graphinstanz aus dem Cyravex.Plugin.</param>
/// <param name="LineModule">Das gegenwärtig konfigurierte LineModule.</param>
public sealed record LineModuleConfigChanged(
    IGraph Graph,
    IReadOnlyDevice LineModule)
    : GraphChangeBase(Graph);
