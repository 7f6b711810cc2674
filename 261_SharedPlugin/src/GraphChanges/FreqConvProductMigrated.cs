using Cyravex.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Wenn ein Ergebnis frequency converter product in das Projekt übernommen wurde.
/// </summary>
/// <param name="Graph">Die Graphinstanz aus dem Cyravex.Plugin.</param>
/// <param name="AxisId">CYRAVEXID der Achse.</param>
/// <param name="WithSeriesSelection">Gibt an, ob das Ergebnis inkl. Baureihenauswahl übernommen wurde.</param>
/// <param name="NewSeriesId">ID der neuen Baureihe im Falle einer erneuten Baureihenauswahl.</param>
public sealed record FreqConvProductMigrated(IGraph Graph, string AxisId, bool WithSeriesSelection, int NewSeriesId)
    : GraphChangeBase(Graph);
