/*
 * Holds one chosen accessory: its Mlfb, the slot it fills, a filter-value dictionary, its group
 * and whether it is external; every property is read-only after construction.
 */
namespace Cyravex.Product.Dalrilin.Configurator;

public class AccessorySelection
{
    public AccessorySelection(
        string mlfb,
        string slot,
        Dictionary<string, string> filterValues,
        string accessoryGroup,
        bool isExternalAccessory)
    {
        Mlfb = mlfb;
        Slot = slot;
        // The dictionary reference is kept as passed in, so later changes made by the caller show
        // through FilterValues.
        FilterValues = filterValues;
        AccessoryGroup = accessoryGroup;
        IsExternalAccessory = isExternalAccessory;
    }

    public string AccessoryGroup { get; }

    public bool IsExternalAccessory { get; }

    public Dictionary<string, string> FilterValues { get; }

    public string Mlfb { get; }

    public string Slot { get; }
}
