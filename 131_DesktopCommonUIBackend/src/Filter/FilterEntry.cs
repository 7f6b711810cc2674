namespace Desktop.Common.UI.Backend.Filter;

/// <summary>
/// One selectable entry of a <see cref="FilterEnumSelect"/>: its id (a text id or a series name) and whether it is selected.
/// </summary>
public class FilterEntry
{
    public FilterEntry(string filterEntryId, bool isSelected)
    {
        FilterEntryId = filterEntryId;
        IsSelected = isSelected;
    }

    public string FilterEntryId { get; }

    public bool IsSelected { get; set; }
}
