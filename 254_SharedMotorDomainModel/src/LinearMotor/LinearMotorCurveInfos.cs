/*
 * Holds one linear motor's maximum-force, continuous and maximum-force-with-Stf curves, a load
 * envelope point list, three single load points and the load characteristics as an immutable
 * object. Every member is set once by the constructor and exposed through get-only properties.
 * Equality comes in two strengths: CurvesAreEqual looks at the three curve accessors only, while
 * Equals checks every member and stops at the first mismatch. GetHashCode combines the same
 * members that Equals checks, and Clone builds a new instance over the same member references.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel.LoadData;

namespace Shared.Motor.DomainModel.LinearMotor;

public class LinearMotorCurveInfos : EqualityComparerBase<LinearMotorCurveInfos>, ICloneable<LinearMotorCurveInfos>
{
    /// <summary>
    /// Stores the arguments as given, with no null checks or copying, so the caller's list object
    /// becomes LoadEnvelopeCurve itself.
    /// </summary>
    public LinearMotorCurveInfos(ICurve2DAccessor maxForceCurve, ICurve2DAccessor continuousCurve,
        ICurve2DAccessor maxForceCurveWithStf, IReadOnlyList<CurvePoint2D> loadEnvelopeCurve,
        CurvePoint2D thermalLoadPoint, CurvePoint2D peakLoadPoint, CurvePoint2D peakElectricalBrakingPoint,
        LoadCharacteristics loadCharacteristics)
    {
        MaxForceCurve = maxForceCurve;
        ContinuousCurve = continuousCurve;
        MaxForceCurveWithStf = maxForceCurveWithStf;
        LoadEnvelopeCurve = loadEnvelopeCurve;
        ThermalLoadPoint = thermalLoadPoint;
        PeakLoadPoint = peakLoadPoint;
        PeakElectricalBrakingPoint = peakElectricalBrakingPoint;
        LoadCharacteristics = loadCharacteristics;
    }

    public ICurve2DAccessor MaxForceCurve { get; }

    public ICurve2DAccessor ContinuousCurve { get; }

    public ICurve2DAccessor MaxForceCurveWithStf { get; }

    public IReadOnlyList<CurvePoint2D> LoadEnvelopeCurve { get; }

    public CurvePoint2D ThermalLoadPoint { get; }

    public CurvePoint2D PeakLoadPoint { get; }

    public CurvePoint2D PeakElectricalBrakingPoint { get; }

    public LoadCharacteristics LoadCharacteristics { get; }

    /// <summary>
    /// Compares only the three curve accessors with their default equality and ignores the
    /// envelope, the load points and LoadCharacteristics. For a null other, each other?. access
    /// yields null, so the result is false unless all three curves here are null as well, in which
    /// case it is true.
    /// </summary>
    public bool CurvesAreEqual(LinearMotorCurveInfos? other)
    {
        if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MaxForceCurve, other?.MaxForceCurve))
        {
            return false;
        }
        
        if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(ContinuousCurve, other?.ContinuousCurve))
        {
            return false;
        }
        
        if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MaxForceCurveWithStf, other?.MaxForceCurveWithStf))
        {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Shallow copy: the new instance gets the same curve accessor, list and LoadCharacteristics
    /// references, so it is a distinct object that still shares their contents.
    /// </summary>
    public LinearMotorCurveInfos Clone()
    {
        return new(MaxForceCurve, ContinuousCurve, MaxForceCurveWithStf, LoadEnvelopeCurve, ThermalLoadPoint, 
            PeakLoadPoint, PeakElectricalBrakingPoint, LoadCharacteristics);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        
        // The type pattern rejects null and unrelated types before any member is read.
        if (obj is not LinearMotorCurveInfos other)
        {
            return false;
        }

        if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MaxForceCurve, other.MaxForceCurve))
        {
            return false;
        }
        
        if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(ContinuousCurve, other.ContinuousCurve))
        {
            return false;
        }
        
        if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MaxForceCurveWithStf, other.MaxForceCurveWithStf))
        {
            return false;
        }
        
        // The envelope is compared with SequenceEqualSafe rather than by list reference.
        if (!LoadEnvelopeCurve.SequenceEqualSafe(other.LoadEnvelopeCurve))
        {
            return false;
        }
        
        if (!EqualityComparer<CurvePoint2D>.Default.Equals(ThermalLoadPoint, other.ThermalLoadPoint))
        {
            return false;
        }
        
        if (!EqualityComparer<CurvePoint2D>.Default.Equals(PeakLoadPoint, other.PeakLoadPoint))
        {
            return false;
        }
        
        if (!EqualityComparer<CurvePoint2D>.Default.Equals(PeakElectricalBrakingPoint, other.PeakElectricalBrakingPoint))
        {
            return false;
        }
        
        if (!EqualityComparer<LoadCharacteristics>.Default.Equals(LoadCharacteristics, other.LoadCharacteristics))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(MaxForceCurve);
        hashCode.Add(ContinuousCurve);
        hashCode.Add(MaxForceCurveWithStf);
        // Each envelope point is added one by one so the hash follows the list contents rather
        // than the list reference; a null list adds nothing and the remaining members are still
        // hashed.
        if (LoadEnvelopeCurve != null)
        {
            foreach (var x in LoadEnvelopeCurve)
            {
                hashCode.Add(x);
            }
        }
        hashCode.Add(ThermalLoadPoint);
        hashCode.Add(PeakLoadPoint);
        hashCode.Add(PeakElectricalBrakingPoint);
        hashCode.Add(LoadCharacteristics);
        return hashCode.ToHashCode();
    }
}
