/*
 * Groups three optional voltages of a DC link: supply system voltage, line voltage and a
 * calculated minimum undervoltage. Equality runs each pair through the IsEqual extension from the
 * Significance compare library, while the hash is built from the raw values.
 */
using System;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.DCLink.DomainModel;

public sealed class DcLinkVoltageData : ICloneable<DcLinkVoltageData>, IEquatable<DcLinkVoltageData>
{
    /// <summary>
    /// The init accessors let an object initializer replace a constructor value, e.g. new
    /// DcLinkVoltageData(400, 400, null) { LineVoltage = 480 } ends with LineVoltage 480.
    /// </summary>
    public double? CalculatedMinUnderVoltage { get; init; }

    public double? LineVoltage { get; init; }

    public double? SupplySystemVoltage { get; init; }

    /// <summary>
    /// Parameters run supply, line, calculated, unlike the declaration order above, so positional
    /// calls must follow this order.
    /// </summary>
    public DcLinkVoltageData(double? supplySystemVoltage, double? lineVoltage, double? calculatedMinUnderVoltage)
    {
        this.SupplySystemVoltage = supplySystemVoltage;
        this.LineVoltage = lineVoltage;
        this.CalculatedMinUnderVoltage = calculatedMinUnderVoltage;
    }

    public DcLinkVoltageData Clone()
    {
        return new DcLinkVoltageData(this.SupplySystemVoltage, this.LineVoltage, this.CalculatedMinUnderVoltage);
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj)) return true;
        return Equals(obj as DcLinkVoltageData);
    }

    public bool Equals(DcLinkVoltageData? other)
    {
        return other != null &&
               SupplySystemVoltage.IsEqual(other.SupplySystemVoltage) &&
               CalculatedMinUnderVoltage.IsEqual(other.CalculatedMinUnderVoltage) &&
               LineVoltage.IsEqual(other.LineVoltage);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(SupplySystemVoltage, LineVoltage, CalculatedMinUnderVoltage);
    }
}
