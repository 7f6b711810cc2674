namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

/// <summary>
/// With this fact, the max value of a filter can be set.
/// </summary>
internal class FilterMaxFact : FilterFact
{
    /// <summary>
    /// Carries the filter id inherited from FilterFact, so at most one max per filter.
    /// </summary>
    public int Max { get; set; }
}
