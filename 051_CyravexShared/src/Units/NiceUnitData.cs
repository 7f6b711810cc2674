/*
 * Pairs a unit with a Min and Max value in that unit, built only through four factories or JSON.
 * The factories combine a lower bound of 0 or 0.5 with an upper bound of 500 or positive infinity.
 * For example, CreateMiddleSegment gives 0.5 to 500 and CreateFullScale gives 0 to infinity.
 */
using Newtonsoft.Json;

namespace Cyravex.Shared.Units;

internal class NiceUnitData
{
    [JsonConstructor]
    private NiceUnitData(Unit unit, ValueWithUnit min, ValueWithUnit max)
    {
        Unit = unit;
        Min = min;
        Max = max;
    }

    public ValueWithUnit Max { get; }

    public ValueWithUnit Min { get; }

    public Unit Unit { get; }

    public static NiceUnitData CreateBottomEnd(Unit unit)
        => new(unit, ValueWithUnit.Create(0, unit), ValueWithUnit.Create(500, unit));

    public static NiceUnitData CreateFullScale(Unit unit)
        => new(unit, ValueWithUnit.Create(0, unit), ValueWithUnit.Create(double.PositiveInfinity, unit));

    public static NiceUnitData CreateMiddleSegment(Unit unit)
        => new(unit, ValueWithUnit.Create(0.5, unit), ValueWithUnit.Create(500, unit));

    public static NiceUnitData CreateTopEnd(Unit unit)
        => new(unit, ValueWithUnit.Create(0.5, unit), ValueWithUnit.Create(double.PositiveInfinity, unit));
}
