namespace Cyravex.Business.SelectionTool.Specific.IPC;

/// <summary>
/// A condition that pairs a selection type id with the value it is compared against.
/// </summary>
public class MlfbConfigurationCondition
{
    public MlfbConfigurationCondition(string selectionTypeId, string value)
    {
        SelectionTypeId = selectionTypeId;
        Value = value;
    }

    /// <summary>
    /// The Id of the condition Selection type to compare.
    /// </summary>
    public string SelectionTypeId { get; set; }

    /// <summary>
    /// The value the selection type is compared against.
    /// </summary>
    public string Value { get; set; }
}
