/*
 * Holds the optional coefficients and limit values for a worm gear stage as nullable SZDouble
 * values, all fixed at construction. Three constructors cover different data sets. The first takes
 * only the first factor set, the D factor and the ratio. The second takes all four factor sets and
 * the limit values but no D factor, and the third takes everything. CreateWithHelicalEta and Clone
 * both go through the full constructor, so they keep every value. Equals compares the values one
 * by one with the aliased Double comparer, and GetHashCode adds up the hashes of the non-null
 * values.
 */
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.ProductData;

public class GearBoxWormEtaData : EqualityComparerBase<GearBoxWormEtaData>, ICloneable<GearBoxWormEtaData>
{
    /// <summary>
    /// The first factor set uses auto-properties, while the later values use readonly fields behind
    /// read-only properties; callers see no difference, since none of them can change after
    /// construction.
    /// </summary>
    public SZDouble? FactorA1 { get; }
    public SZDouble? FactorB1 { get; }
    public SZDouble? FactorC1 { get; }
    private readonly SZDouble? _factorD; //d-Factor
    public SZDouble? FactorD => _factorD;
    private readonly SZDouble? _factorA2;
    public SZDouble? FactorA2 => _factorA2;
    private readonly SZDouble? _factorB2;
    public SZDouble? FactorB2 => _factorB2;
    private readonly SZDouble? _factorC2;
    public SZDouble? FactorC2 => _factorC2;
    private readonly SZDouble? _factorA3;
    public SZDouble? FactorA3 => _factorA3;
    private readonly SZDouble? _factorB3;
    public SZDouble? FactorB3 => _factorB3;
    private readonly SZDouble? _factorC3;
    public SZDouble? FactorC3 => _factorC3;
    private readonly SZDouble? _factorA4;
    public SZDouble? FactorA4 => _factorA4;
    private readonly SZDouble? _factorB4;
    public SZDouble? FactorB4 => _factorB4;
    private readonly SZDouble? _factorC4;
    public SZDouble? FactorC4 => _factorC4;
    public SZDouble? WormRatio { get; }
    /// <summary>
    /// Null when built by the 5-argument constructor. Among the members here, CreateWithHelicalEta
    /// is the one that puts a new value in place of an existing one.
    /// </summary>
    private readonly SZDouble? _helicalEta;
    public SZDouble? HelicalEta => _helicalEta;
    private readonly SZDouble? _t1LH10;
    public SZDouble? T1LH10 => _t1LH10;
    /// <summary>
    /// Filled from the constructor parameter named t1fixed and exposed as T1stability.
    /// </summary>
    private readonly SZDouble? _t1Stability;
    public SZDouble? T1stability => _t1Stability;
    private readonly SZDouble? _t2MaxA;
    public SZDouble? T2max_a => _t2MaxA;
    private readonly SZDouble? _pvLD;
    public SZDouble? PvLD => _pvLD;
    private readonly SZDouble? _pvMax;
    public SZDouble? Pvmax => _pvMax;

    /// <summary>
    /// fA, fB and fC fill the first set (A1, B1, C1). The second to fourth factor sets, the helical
    /// efficiency and all limit values are left null.
    /// </summary>
    public GearBoxWormEtaData(SZDouble? fA, SZDouble? fB, SZDouble? fC, SZDouble? fD, SZDouble? wormRatio)
    {
        FactorA1 = fA;
        FactorB1 = fB;
        FactorC1 = fC;
        _factorD = fD;
        _factorA2 = null;
        _factorB2 = null;
        _factorC2 = null;
        _factorA3 = null;
        _factorB3 = null;
        _factorC3 = null;
        _factorA4 = null;
        _factorB4 = null;
        _factorC4 = null;
        WormRatio = wormRatio;
        _helicalEta = null;
        _t1LH10 = null;
        _t1Stability = null;
        _t2MaxA = null;
        _pvLD = null;
        _pvMax = null;
    }
    
    /// <summary>
    /// Takes every value except the D factor, which stays null; when D is also known, the
    /// 20-argument constructor is needed. The arguments are positional and all of one type, so
    /// swapping two of them still compiles but stores the values in the wrong slots.
    /// </summary>
    public GearBoxWormEtaData(SZDouble? fA1, SZDouble? fB1, SZDouble? fC1, SZDouble? fA2, SZDouble? fB2, SZDouble? fC2, SZDouble? fA3, SZDouble? fB3, SZDouble? fC3, SZDouble? fA4, SZDouble? fB4, SZDouble? fC4,  SZDouble? wormRatio, SZDouble? helicalEta, SZDouble? t1LH10, SZDouble? t1fixed, SZDouble? t2max_a, SZDouble? pvLD, SZDouble? pvmax)
    {
        FactorA1 = fA1;
        FactorB1 = fB1;
        FactorC1 = fC1;
        _factorD = null;
        _factorA2 = fA2;
        _factorB2 = fB2;
        _factorC2 = fC2;
        _factorA3 = fA3;
        _factorB3 = fB3;
        _factorC3 = fC3;
        _factorA4 = fA4;
        _factorB4 = fB4;
        _factorC4 = fC4;
        WormRatio = wormRatio;
        _helicalEta = helicalEta;
        _t1LH10 = t1LH10;
        _t1Stability = t1fixed;
        _t2MaxA = t2max_a;
        _pvLD = pvLD;
        _pvMax = pvmax;
    }

    /// <summary>
    /// Sets all 20 values. In the argument list, the D factor sits between fC4 and the worm ratio.
    /// </summary>
    public GearBoxWormEtaData(SZDouble? fA1, SZDouble? fB1, SZDouble? fC1, SZDouble? fA2, SZDouble? fB2, SZDouble? fC2, SZDouble? fA3, SZDouble? fB3, SZDouble? fC3, SZDouble? fA4, SZDouble? fB4, SZDouble? fC4, SZDouble? fD, SZDouble? wormRatio, SZDouble? helicalEta, SZDouble? t1LH10, SZDouble? t1fixed, SZDouble? t2max_a, SZDouble? pvLD, SZDouble? pvmax)
    {
        FactorA1 = fA1;
        FactorB1 = fB1;
        FactorC1 = fC1;
        _factorD = fD;
        _factorA2 = fA2;
        _factorB2 = fB2;
        _factorC2 = fC2;
        _factorA3 = fA3;
        _factorB3 = fB3;
        _factorC3 = fC3;
        _factorA4 = fA4;
        _factorB4 = fB4;
        _factorC4 = fC4;
        WormRatio = wormRatio;
        _helicalEta = helicalEta;
        _t1LH10 = t1LH10;
        _t1Stability = t1fixed;
        _t2MaxA = t2max_a;
        _pvLD = pvLD;
        _pvMax = pvmax;
    }

    /// <summary>
    /// Returns null for a null source. Otherwise it copies every value, FactorD included, and
    /// replaces only the helical efficiency, leaving the source unchanged. For example, a source
    /// with HelicalEta 0.9 passed with 0.95 yields a copy that is identical except that HelicalEta
    /// is 0.95.
    /// </summary>
    public static GearBoxWormEtaData CreateWithHelicalEta(GearBoxWormEtaData source, SZDouble helicalEta)
    {
        if (source == null)
        {
            return null;
        }
        
        return new GearBoxWormEtaData(source.FactorA1, source.FactorB1, source.FactorC1, source.FactorA2,
            source.FactorB2, source.FactorC2, source.FactorA3, source.FactorB3, source.FactorC3,
            source.FactorA4, source.FactorB4, source.FactorC4, source.FactorD, source.WormRatio, helicalEta, source.T1LH10, source.T1stability, source.T2max_a, source.PvLD,
            source.Pvmax);
    }

    /// <summary>
    /// Passes the current values into the full constructor, so the copy holds the same SZDouble
    /// values, including FactorD, which the 19-argument constructor would lose.
    /// </summary>
    public GearBoxWormEtaData Clone()
    {
        return new GearBoxWormEtaData(FactorA1, FactorB1, FactorC1, FactorA2, FactorB2, FactorC2, FactorA3, FactorB3, FactorC3, FactorA4, FactorB4, FactorC4, FactorD, WormRatio, HelicalEta, T1LH10, T1stability, T2max_a, PvLD, Pvmax);
    }

    /// <summary>
    /// Compares the values in declaration order and returns false at the first pair that
    /// Double.IsEqual rejects. How nulls and near-equal numbers are judged is left to that
    /// comparer.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not GearBoxWormEtaData other)
        {
            return false;
        }

        if (!Double.IsEqual(FactorA1, other.FactorA1))
        {
            return false;
        }

        if (!Double.IsEqual(FactorB1, other.FactorB1))
        {
            return false;
        }

        if (!Double.IsEqual(FactorC1, other.FactorC1))
        {
            return false;
        }

        if (!Double.IsEqual(FactorD, other.FactorD))
        {
            return false;
        }

        if (!Double.IsEqual(FactorA2, other.FactorA2))
        {
            return false;
        }

        if (!Double.IsEqual(FactorB2, other.FactorB2))
        {
            return false;
        }

        if (!Double.IsEqual(FactorC2, other.FactorC2))
        {
            return false;
        }
        
        if (!Double.IsEqual(FactorA3, other.FactorA3))
        {
            return false;
        }

        if (!Double.IsEqual(FactorB3, other.FactorB3))
        {
            return false;
        }

        if (!Double.IsEqual(FactorC3, other.FactorC3))
        {
            return false;
        }
        
        if (!Double.IsEqual(FactorA4, other.FactorA4))
        {
            return false;
        }

        if (!Double.IsEqual(FactorB4, other.FactorB4))
        {
            return false;
        }

        if (!Double.IsEqual(FactorC4, other.FactorC4))
        {
            return false;
        }
        
        if (!Double.IsEqual(WormRatio, other.WormRatio))
        {
            return false;
        }

        if (!Double.IsEqual(HelicalEta, other.HelicalEta))
        {
            return false;
        }

        if (!Double.IsEqual(T1LH10, other.T1LH10))
        {
            return false;
        }

        if (!Double.IsEqual(T1stability, other.T1stability))
        {
            return false;
        }

        if (!Double.IsEqual(T2max_a, other.T2max_a))
        {
            return false;
        }

        if (!Double.IsEqual(PvLD, other.PvLD))
        {
            return false;
        }

        if (!Double.IsEqual(Pvmax, other.Pvmax))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Adds the GetHashCode of each non-null value it visits, and null values add nothing. An
    /// instance built with only nulls therefore hashes to 0.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = 0;
        
        if (FactorA1 is not null)
        {
            hashCode += FactorA1.GetHashCode();
        }

        if (FactorB1 is not null)
        {
            hashCode += FactorB1.GetHashCode();
        }

        if (FactorC1 is not null)
        {
            hashCode += FactorC1.GetHashCode();
        }

        if (FactorD is not null)
        {
            hashCode += FactorD.GetHashCode();
        }
        
        if (FactorA2 is not null)
        {
            hashCode += FactorA2.GetHashCode();
        }

        if (FactorB2 is not null)
        {
            hashCode += FactorB2.GetHashCode();
        }

        if (FactorC2 is not null)
        {
            hashCode += FactorC2.GetHashCode();
        }
        
        if (FactorA3 is not null)
        {
            hashCode += FactorA3.GetHashCode();
        }

        if (FactorB3 is not null)
        {
            hashCode += FactorB3.GetHashCode();
        }

        if (FactorC3 is not null)
        {
            hashCode += FactorC3.GetHashCode();
        }
        
        if (FactorA4 is not null)
        {
            hashCode += FactorA4.GetHashCode();
        }

        if (FactorB4 is not null)
        {
            hashCode += FactorB4.GetHashCode();
        }

        if (FactorC4 is not null)
        {
            hashCode += FactorC4.GetHashCode();
        }

        if (FactorA1 is not null)
        {
            hashCode += FactorA1.GetHashCode();
        }

        if (FactorB1 is not null)
        {
            hashCode += FactorB1.GetHashCode();
        }

        if (FactorC1 is not null)
        {
            hashCode += FactorC1.GetHashCode();
        }
        
        if (WormRatio is not null)
        {
            hashCode += WormRatio.GetHashCode();
        }

        if (HelicalEta is not null)
        {
            hashCode += HelicalEta.GetHashCode();
        }

        if (T1LH10 is not null)
        {
            hashCode += T1LH10.GetHashCode();
        }

        if (T1stability is not null)
        {
            hashCode += T1stability.GetHashCode();
        }

        if (T2max_a is not null)
        {
            hashCode += T2max_a.GetHashCode();
        }

        if (PvLD is not null)
        {
            hashCode += PvLD.GetHashCode();
        }

        if (Pvmax is not null)
        {
            hashCode += Pvmax.GetHashCode();
        }

        return hashCode;
    }
}
