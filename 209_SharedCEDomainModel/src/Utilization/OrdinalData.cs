/*
 * Pairs two doubles, First and Nth, fixed at construction and read-only afterwards. Clone copies
 * both into a new instance, and equality compares each with Compare.Double.IsEqual.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance.Compare;

namespace Shared.CE.DomainModel.Utilization;
public sealed class OrdinalData : ICloneable<OrdinalData>, IEquatable<OrdinalData> {
    public OrdinalData(double first, double nth) {
        First = first;
        Nth = nth;
    }
    public double First {
        get;
    }
    public double Nth {
        get;
    }
    public OrdinalData Clone() {
        return new OrdinalData(First, Nth);
    }
    public override bool Equals(object? obj) {
        return Equals(obj as OrdinalData);
    }
    /// <summary>
    /// Returns false for null, which includes any non-OrdinalData object, since the object overload
    /// passes it in as null.
    /// </summary>
    public bool Equals(OrdinalData? other) {
        return other != null
            && Compare.Double.IsEqual(First, other.First)
            && Compare.Double.IsEqual(Nth, other.Nth);
    }
    public override int GetHashCode() {
        return HashCode.Combine(First, Nth);
    }
}
