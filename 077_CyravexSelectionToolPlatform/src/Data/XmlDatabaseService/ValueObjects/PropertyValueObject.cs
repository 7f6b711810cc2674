// Missing from the first commit: one property value of an article (order number), as the property caches keep it.
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.ValueObjects;

public class PropertyValueObject
{
    public PropertyValueObject(string id, string key, ValueWithUnit value)
    {
        Id = id;
        Key = key;
        Value = value;
    }

    /// <summary>The order number the value belongs to.</summary>
    public string Id { get; }

    public string Key { get; }

    public ValueWithUnit Value { get; }
}
