using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Bei entfernen eines Einspeisemoduls im Projekt.
/// </summary>
/// <param name="Graph">Die Graphinstanz aus dem Cyravex.Plugin</param>
/// <param name="DcLink">Der Zwischenkreis Knoten.</param>
/// <param name="TypeOfConstruction">Der alte Konstruction Type</param>
public sealed record LineModuleBaseTypeRemoved(
    IGraph Graph,
    IExtensibleGroup DcLink,
    TypeOfConstruction TypeOfConstruction)
    : GraphChangeBase(Graph);
