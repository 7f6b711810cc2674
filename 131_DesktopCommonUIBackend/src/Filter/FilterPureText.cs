namespace Desktop.Common.UI.Backend.Filter;

/// <summary>
/// Filter that keeps the products whose text contains the entered text.
/// </summary>
public class FilterPureText : FilterBase
{
    public FilterPureText()
    {
    }

    public FilterPureText(string filterId)
    {
        FilterId = filterId;
    }

    /// <summary>The text the products must contain.</summary>
    public string TextValue { get; set; } = string.Empty;
}
