namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

/// <summary>
/// Internal fact to hold a value of a filter to be prepared. If no value is present, the fact contains no value.
/// </summary>
internal class FilterValuePreparationFact : FilterFact
{
    /// <summary>
    /// A preparation fact can exist for a filter with no value; rules must check this before
    /// reading Value.
    /// </summary>
    public bool HasValue
    {
        get
        {
            return null != Value;
        }
    }

    /// <summary>
    /// Unlike FilterValueFact, setting this does not change FilterId, which must be set separately.
    /// </summary>
    public FilterValue Value { get; set; }
}
