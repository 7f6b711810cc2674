/*
 * Holds five fixed doubles, one per option board name, set only in the constructor and exposed
 * through getter-only properties. Equality compares each value with Compare.Double.IsEqual, and
 * cloning builds a fresh default instance.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance.Compare;

namespace Shared.CE.DomainModel.Utilization;
public sealed class OptionBoardDataProvider : ICloneable<OptionBoardDataProvider>, IEquatable<OptionBoardDataProvider> {
    /// <summary>
    /// The properties have no setters, so every instance carries 6, 2.5, 6, 6 and 0.4.
    /// </summary>
    public OptionBoardDataProvider() {
        CBC10 = 6;
        CBE20 = 2.5;
        CBE41 = 6;
        EtherCAT = 6;
        TB30 = 0.4;
    }
    public double CBC10 {
        get;
    }
    public double CBE20 {
        get;
    }
    public double CBE41 {
        get;
    }
    public double EtherCAT {
        get;
    }
    public double TB30 {
        get;
    }
    /// <summary>
    /// A new default instance equals this one, because the constructor is the only place the values
    /// are set.
    /// </summary>
    public OptionBoardDataProvider Clone() {
        return new OptionBoardDataProvider();
    }
    public override bool Equals(object? obj) {
        return Equals(obj as OptionBoardDataProvider);
    }
    public bool Equals(OptionBoardDataProvider? other) {
        return other != null
                && Compare.Double.IsEqual(CBC10, other.CBC10)
                && Compare.Double.IsEqual(CBE20, other.CBE20)
                && Compare.Double.IsEqual(CBE41, other.CBE41)
                && Compare.Double.IsEqual(EtherCAT, other.EtherCAT)
                && Compare.Double.IsEqual(TB30, other.TB30);
    }
    public override int GetHashCode() {
        return HashCode.Combine(CBC10, CBE20, CBE41, EtherCAT, TB30);
    }
}
