using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;

/// <summary>
/// This value object will be used for enriching the filter options with the values the user
/// select.
/// Without this the calculation could not be executed.
/// </summary>
public class OptionWithValue
{
    private readonly object _value;

    public OptionWithValue(SelectionOption option, object value)
    {
        Option = option;
        _value = value;
    }

    public SelectionOption Option { get; }

    /// <summary>
    /// The value is exposed as a string, with null kept as null. The calculator compares these
    /// strings with the actual values.
    /// </summary>
    public string Value => _value?.ToString();
}
