/*
 * Holds a single default control unit utilization of 22.0, which the only constructor sets. Clone
 * makes a new instance with the same value. Equals and GetHashCode use only that value, so any two
 * instances compare equal, while a comparison with null is false.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.CE.DomainModel.Utilization;

public sealed class ControlUnitDataProvider : ICloneable<ControlUnitDataProvider>, IEquatable<ControlUnitDataProvider>
{
    public double DefaultCuUtilization { get; }

    public ControlUnitDataProvider()
    {
        DefaultCuUtilization = 22.0;
    }

    public ControlUnitDataProvider Clone() => new();

    public override bool Equals(object? obj) => Equals(obj as ControlUnitDataProvider);

    public bool Equals(ControlUnitDataProvider? other)
    {
        return other != null && Compare.Double.IsEqual(DefaultCuUtilization, other.DefaultCuUtilization);
    }

    public override int GetHashCode() => DefaultCuUtilization.GetHashCode();
}
