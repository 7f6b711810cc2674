namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

/// <summary>
/// Facts for filter that has a selected value.
/// </summary>
internal class SelectedFilterValueFact : FilterValueFact
{
}
