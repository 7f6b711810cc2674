using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.LineModule;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Wenn der Typ der Einspeisung wechselt.
/// </summary>
/// <param name="Graph">Die Graphinstanz aus dem Cyravex.Plugin</param>
/// <param name="DcLink">Der Zwischenkreis Knoten.</param>
/// <param name="NewLineModule">Das neue LineModule.</param>
/// <param name="OldTypeOfConstruction">Der alte Konstruction Type.</param>
/// <param name="LineModuleId">Id des Einspeisemoduls, um die Einstellungen im Konfigurator zu aktualisieren.</param>
public sealed record LineModuleBaseTypeChanged(
    IGraph Graph,
    IReadOnlyExtensibleGroup DcLink,
    LineModuleBaseTypeData NewLineModule,
    TypeOfConstruction OldTypeOfConstruction,
    string LineModuleId)
    : GraphChangeBase(Graph);
