using Cyravex.Product.Dalrilin.Configurator.Data;
using System.Diagnostics;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

/// <summary>
/// Fantail output to show a filter or hide it.
/// </summary>
[DebuggerDisplay("Show {FilterId}")]
internal class ShowFilterFact : FilterFact
{
    public FilterImplementation Implementation { get; set; }
}
