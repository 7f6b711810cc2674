using Shared.Common.DomainModel;
using Siemens.Sizer.Significance.Compare;

namespace Shared.CE.DomainModel.Utilization;
public sealed class OptionBoardDataProvider : ICloneable<OptionBoardDataProvider>, IEquatable<OptionBoardDataProvider> {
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
    /// Properties are get-only and set only by the constructor to fixed figures, so a fresh
    /// instance equals the original.
    /// </summary>
    public OptionBoardDataProvider Clone() {
        return new OptionBoardDataProvider();
    }
    public override bool Equals(object? obj) {
        return Equals(obj as OptionBoardDataProvider);
    }
    /// <summary>
    /// A null other is unequal; each figure is compared with IsEqual rather than ==.
    /// </summary>
    public bool Equals(OptionBoardDataProvider? other) {
        return other != null
                && CBC10.IsEqual(other.CBC10)
                && CBE20.IsEqual(other.CBE20)
                && CBE41.IsEqual(other.CBE41)
                && EtherCAT.IsEqual(other.EtherCAT)
                && TB30.IsEqual(other.TB30);
    }
    public override int GetHashCode() {
        return HashCode.Combine(CBC10, CBE20, CBE41, EtherCAT, TB30);
    }
}
