namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

/// <summary>
/// Base Fact for FilterValues(Inference Input and Output)
/// </summary>
internal abstract class FilterValueFact : FilterFact
{
    private FilterValue _value;

    /// <summary>
    /// Setting a value also sets FilterId from its implementation's definition, so the id always
    /// follows the value; a null value throws here.
    /// </summary>
    public FilterValue Value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
            FilterId = _value.Implementation.Definition.Id;
        }
    }
}
