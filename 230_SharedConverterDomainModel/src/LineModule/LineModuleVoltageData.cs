/*
 * Holds four optional voltages for a line module: a calculated minimum under-voltage, the line
 * voltage, and a lower and upper limit. The object Equals overload screens null, identity and type
 * before delegating to the typed Equals, which compares each value with Double.IsEqual.
 */
using Shared.Common.DomainModel;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.DomainModel.LineModule;

public class LineModuleVoltageData(
    double? calculatedMinUnderVoltage,
    double? lineVoltage,
    double? minLimit,
    double? maxLimit)
    : IEquatable<LineModuleVoltageData>, ICloneable<LineModuleVoltageData>
{
    public double? CalculatedMinUnderVoltage { get; } = calculatedMinUnderVoltage;

    public double? LineVoltage { get; } = lineVoltage;

    public double? MinLimit { get; } = minLimit;

    public double? MaxLimit { get; } = maxLimit;

    public LineModuleVoltageData Clone()
    {
        return new LineModuleVoltageData(
            CalculatedMinUnderVoltage,
            LineVoltage,
            MinLimit,
            MaxLimit);
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        if (obj is not LineModuleVoltageData other)
        {
            return false;
        }
        return Equals(other);
    }

    /// <summary>
    /// Checks other with the != operator, which this class does not overload, so only a null
    /// reference fails there; after that, all four values must match.
    /// </summary>
    public bool Equals(LineModuleVoltageData? other)
    {
        return other != null
               && Double.IsEqual(CalculatedMinUnderVoltage, other.CalculatedMinUnderVoltage)
               && Double.IsEqual(LineVoltage, other.LineVoltage)
               && Double.IsEqual(MinLimit, other.MinLimit)
               && Double.IsEqual(MaxLimit, other.MaxLimit);
    }

    /// <summary>
    /// Combines the same four values that the typed Equals compares, nulls included.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(CalculatedMinUnderVoltage, LineVoltage, MinLimit, MaxLimit);
    }
}
