using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Wenn der Typ des Motormoduls wechselt.
/// </summary>
/// <param name="Graph">Die Graphinstanz aus dem Cyravex.Plugin</param>
/// <param name="NewMotorModule">Das neue MotorModule.</param>
/// <param name="OldTypeOfConstruction">Der alte Konstruction Type.</param>
/// <param name="DcLinkId">Id des Zwischenkreises.</param>
public sealed record MotorModuleBaseTypeChanged(
    IGraph Graph,
    MotorModuleBaseTypeData NewMotorModule,
    TypeOfConstruction OldTypeOfConstruction,
    string DcLinkId)
    : GraphChangeBase(Graph);
