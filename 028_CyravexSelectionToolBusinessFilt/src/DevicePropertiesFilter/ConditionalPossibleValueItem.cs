/*
 * A possible value item with an extra settable Condition string; key and value go to the base
 * constructor.
 */
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

public class ConditionalPossibleValueItem : PossibleValueItem
{
    public string Condition { get; set; }
    
    public ConditionalPossibleValueItem(string key, object value) : base(key, value)
    {
    }
}
