/*
 * Holds the summed capacitances of motor, line and braking modules as three mutable doubles, with
 * copying and equality. Clone passes the current three values to the full constructor.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.DCLink.DomainModel;

public sealed class CalculatedTotalCapacitanceValues : ICloneable<CalculatedTotalCapacitanceValues>, IEquatable<CalculatedTotalCapacitanceValues?>
{
    public double TotalMotorModuleCapacitance { get; set; }
    public double TotalLineModuleCapacitance { get; set; }
    public double TotalBrakingModuleCapacitance { get; set; }

    /// <summary>
    /// Leaves all three totals at zero, for callers that fill them through the setters afterwards.
    /// </summary>
    public CalculatedTotalCapacitanceValues() { }

    public CalculatedTotalCapacitanceValues(double totalMotorModuleCapacitance, double totalLineModuleCapacitance, double totalBrakingModuleCapacitance)
    {
        TotalMotorModuleCapacitance = totalMotorModuleCapacitance;
        TotalLineModuleCapacitance = totalLineModuleCapacitance;
        TotalBrakingModuleCapacitance = totalBrakingModuleCapacitance;
    }

    public CalculatedTotalCapacitanceValues Clone() => new(TotalMotorModuleCapacitance, TotalLineModuleCapacitance, TotalBrakingModuleCapacitance);
    public override bool Equals(object? obj) => Equals(obj as CalculatedTotalCapacitanceValues);

    /// <summary>
    /// Each capacitance is compared through a shared double comparison helper rather than ==, and
    /// all three must pass for the objects to count as equal.
    /// </summary>
    public bool Equals(CalculatedTotalCapacitanceValues? other) => other != null
                                                                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(TotalMotorModuleCapacitance, other.TotalMotorModuleCapacitance)
                                                                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(TotalLineModuleCapacitance, other.TotalLineModuleCapacitance)
                                                                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(TotalBrakingModuleCapacitance, other.TotalBrakingModuleCapacitance);

    public override int GetHashCode() => HashCode.Combine(TotalMotorModuleCapacitance, TotalLineModuleCapacitance, TotalBrakingModuleCapacitance);
}
