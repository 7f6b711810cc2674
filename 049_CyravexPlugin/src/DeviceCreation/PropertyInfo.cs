// Written from its callers (the property infos of DeviceCreation, PropertyInfoValidator, PropertyInfoValueCreator,
// IDeviceFactory, IReadOnlyDevice, 016 DeviceFactory and ReadOnlyDeviceAccessor, 091's configurator properties): the
// properties with which a plug-in asks the selection tool for a device (a value, a list of values or a range).
using Cyravex.Business.SelectionTool.DeviceCreation;
using Cyravex.Plugin.DeviceCreation.Helpers;

namespace Cyravex.Plugin.DeviceCreation;

/// <summary>
///   A property of the selection tool that a plug-in sets when it creates a device: its id and its value.
/// </summary>
[PublicAPI]
public abstract class PropertyInfo : IPropertyInfo
{
    protected PropertyInfo(ValueWithUnit value)
    {
        Value = value;
    }

    /// <summary>The filter id of the property (one of the PropertyInfoIds).</summary>
    internal abstract string Id { get; }

    public ValueWithUnit Value { get; set; }

    /// <summary>The unit of the property's values; null keeps the value's own unit.</summary>
    protected virtual Unit BaseUnit => null;

    /// <summary>The unit in which the selection tool reads the value; the base unit unless a property reads it in another.</summary>
    protected virtual Unit MappedUnit => BaseUnit;

    public string GetId() => Id;

    /// <summary>
    ///   The value in the property's mapped unit. Text values (lists and ranges) and values without a base unit stay as
    ///   they are.
    /// </summary>
    public ValueWithUnit GetMappedValue() => Map(Value);

    protected ValueWithUnit Map(ValueWithUnit value)
    {
        var unit = MappedUnit;
        if (value is null || value.IsNull || unit is null || value.Unit.DefaultUnit != unit.DefaultUnit)
        {
            return value;
        }

        return value.AsUnit(unit);
    }
}

/// <summary>
///   A property whose value is one of a list of available values, or a range "min;max" out of a list of ranges.
/// </summary>
[PublicAPI]
public abstract class ListPropertyInfo : PropertyInfo, IListPropertyInfo
{
    protected ListPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value)
    {
        PropertyInfoValidator.NoNullEntry(availableValues);
        PropertyInfoValidator.ConsistentUnits(availableValues);
        if (availableValues is { Count: > 0 })
        {
            PropertyInfoValidator.SameUnit(value, availableValues[0]);
        }

        PropertyInfoValidator.ContainsValue(availableValues, value);
        AvailableValues = availableValues;
    }

    protected ListPropertyInfo(ValueWithUnit min, ValueWithUnit max, IList<Tuple<ValueWithUnit, ValueWithUnit>> minMaxAvailableValues = null)
        : this(PropertyInfoValueCreator.CreateRangeValue(min, max),
               minMaxAvailableValues?.Select(range => PropertyInfoValueCreator.CreateRangeValue(range.Item1, range.Item2, min.Unit)).ToList())
    {
    }

    /// <summary>The values the property may take; null when any value is allowed.</summary>
    public IList<ValueWithUnit> AvailableValues { get; }
}

/// <summary>
///   A numeric property with an optional lower and upper bound.
/// </summary>
[PublicAPI]
public abstract class NumberPropertyInfo : PropertyInfo
{
    protected NumberPropertyInfo(ValueWithUnit value, ValueWithUnit min = null, ValueWithUnit max = null) : base(value)
    {
        PropertyInfoValidator.SameUnit(value, min, max);
        PropertyInfoValidator.MinLessThanMax(min, max);
        PropertyInfoValidator.InRange(value, min, max);
        Min = min;
        Max = max;
    }

    public ValueWithUnit Min { get; }

    public ValueWithUnit Max { get; }
}

/// <summary>
///   A current rating; the selection tool reads it in amperes.
/// </summary>
[PublicAPI]
public abstract class CurrentPropertyInfo : ListPropertyInfo
{
    protected CurrentPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
    {
    }

    protected CurrentPropertyInfo(ValueWithUnit min, ValueWithUnit max, IList<Tuple<ValueWithUnit, ValueWithUnit>> minMaxAvailableValues = null) : base(min, max, minMaxAvailableValues)
    {
    }

    protected sealed override Unit BaseUnit => Unit.Ampere;
}

/// <summary>
///   A power rating after IEC; the selection tool reads it in kilowatts.
/// </summary>
[PublicAPI]
public abstract class PowerIecPropertyInfo : ListPropertyInfo
{
    protected PowerIecPropertyInfo(ValueWithUnit value, IList<ValueWithUnit> availableValues = null) : base(value, availableValues)
    {
    }

    protected PowerIecPropertyInfo(ValueWithUnit min, ValueWithUnit max, IList<Tuple<ValueWithUnit, ValueWithUnit>> minMaxAvailableValues = null) : base(min, max, minMaxAvailableValues)
    {
    }

    protected sealed override Unit BaseUnit => Unit.KiloWatt;
}
