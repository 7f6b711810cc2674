namespace Desktop.Common.UI.Backend.Filter;

/// <summary>
/// Base of the product list filters that a filter controller offers and the filter views show.
/// </summary>
public abstract class FilterBase
{
    /// <summary>Id of the filter (its text id, e.g. ID_ProductSeries); the filter criteria are keyed by it.</summary>
    public string FilterId { get; protected set; }
}
