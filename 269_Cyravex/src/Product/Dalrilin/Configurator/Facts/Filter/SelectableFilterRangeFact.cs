namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

/// <summary>
/// Facts for filter values that are selectable for the filter range.
/// </summary>
internal class SelectableFilterRangeFact : FilterFact
{
}
