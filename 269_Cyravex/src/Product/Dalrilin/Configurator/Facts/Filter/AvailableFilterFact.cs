using Cyravex.Product.Dalrilin.Configurator.Data;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

/// <summary>
/// Fantail Filter (inference output)
/// </summary>
internal class AvailableFilterFact : FilterFact
{
    /// <summary>
    /// Copied into ShowFilterFact by the show rules so the output carries the implementation to
    /// use.
    /// </summary>
    public FilterImplementation Implementation { get; set; }
}
