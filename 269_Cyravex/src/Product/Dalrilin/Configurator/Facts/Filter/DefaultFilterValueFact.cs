namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

/// <summary>
/// An internal fact that holds the default values of filters. These are not valid when a user selected a value now.
/// </summary>
internal class DefaultFilterValueFact 
    : FilterValueFact
{
}
