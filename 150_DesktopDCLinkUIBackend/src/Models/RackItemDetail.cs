/*
 * Holds one description and value row for a rack item, with a tooltip id that is empty unless
 * given. Each constructor replaces a null or empty value with "-".
 */
namespace Desktop.DCLink.UI.Backend.Models;

public sealed class RackItemDetail
{
    private const string NO_VALUE = "-";

    public string Description { get; }

    public string Value { get; }

    public string ToolTipId { get; }

    public RackItemDetail(string description, string value)
    {
        Description = description;
        Value = string.IsNullOrEmpty(value) ? NO_VALUE : value;
        ToolTipId = string.Empty;
    }

    public RackItemDetail(string description, string value, string toolTipId)
        : this(description, value)
    {
        ToolTipId = toolTipId;
    }

    public RackItemDetail(string description, string prefix, string value, string unit)
    {
        Description = description;
        ToolTipId = string.Empty;
        if (string.IsNullOrEmpty(value))
        {
            Value = NO_VALUE;
            return;
        }

        // Prefix and unit are added only for a non-empty value: prefix "", value "400", unit "V"
        // gives "400 V", while an empty value gives "-".
        Value = prefix + value + " " + unit;
    }

    public RackItemDetail(string value)
    {
        Description = string.Empty;
        Value = string.IsNullOrEmpty(value) ? NO_VALUE : value;
        ToolTipId = string.Empty;
    }
}
