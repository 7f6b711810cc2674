/*
 * Holds an immutable bundle of motor characteristic curves and reference voltages for a main and a
 * secondary variant, along with optional interpolation settings and a list of max curves, each
 * paired with a reference voltage and torque. Every property is get-only and is set once in the
 * constructor. The two static copy helpers therefore build a new instance that differs from its
 * source in exactly one main curve. Equality and hashing walk the same fifteen properties in the
 * same order, so any property added later must be added to the constructor, both copy helpers,
 * Equals and GetHashCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.ProductData;

/// <summary>
/// Sealed, so the GetType comparison in Equals(object) only ever matches other MotorCurves
/// instances.
/// </summary>
public sealed class MotorCurves : EqualityComparerBase<MotorCurves>
{
    public SZDouble MaxCurveShiftFactor { get; }

    public MotorRelativeCharacteristicCurve ContinuousMotorCurveMain { get; }

    public MotorRelativeCharacteristicCurve MaxMotorCurveMain { get; }

    public MotorRelativeCharacteristicCurve VoltageLimitCurveMain { get; }

    public SZDouble ReferenceVoltageMain { get; }

    /// <summary>
    /// Nullable: a missing continuous reference voltage is stored as null, unlike the non-nullable
    /// ReferenceVoltageMain.
    /// </summary>
    public SZDouble? ReferenceVoltageContinuousMain { get; }

    public MotorRelativeCharacteristicCurve ContinuousMotorCurveSecondary { get; }

    public MotorRelativeCharacteristicCurve MaxMotorCurveSecondary { get; }
    
    public MotorRelativeCharacteristicCurve VoltageLimitCurveSecondary { get; }
    
    public SZDouble ReferenceVoltageSecondary { get; }
    
    public SZDouble? ReferenceVoltageContinuousSecondary { get; }
    
    /// <summary>
    /// These three nullable settings are compared with the lifted == operator, so two nulls count
    /// as equal and null never equals a value.
    /// </summary>
    public bool? InterpolationContinuousAllowed { get; }
    
    public InterpolationDirection? InterpolationDirectionContinuous { get; }
    public InterpolationDirection? InterpolationDirectionMax { get; }
    /// <summary>
    /// ValueTuple equality compares each component with its default equality, so SequenceEqual
    /// checks these SZDouble values through their own Equals rather than through
    /// Compare.Double.IsEqual, and it requires the same order and count.
    /// </summary>
    public List<(MotorRelativeCharacteristicCurve MaxMotorCurves, SZDouble ReferenceVoltage, SZDouble ReferenceTorque)> MaxMotorCurves { get; }

    public MotorCurves(SZDouble maxCurveShiftFactor, MotorRelativeCharacteristicCurve continuousMotorCurveMain,
        MotorRelativeCharacteristicCurve maxMotorCurveMain, MotorRelativeCharacteristicCurve voltageLimitCurveMain,
        SZDouble referenceVoltageMain, SZDouble? referenceVoltageContinuousMain,
        MotorRelativeCharacteristicCurve continuousMotorCurveSecondary, MotorRelativeCharacteristicCurve maxMotorCurveSecondary,
        MotorRelativeCharacteristicCurve voltageLimitCurveSecondary, SZDouble referenceVoltageSecondary,
        SZDouble? referenceVoltageContinuousSecondary, bool? interpolationContinuousAllowed,
        InterpolationDirection? interpolationDirectionContinuous, InterpolationDirection? interpolationDirectionMax,
        List<(MotorRelativeCharacteristicCurve MaxMotorCurves, SZDouble ReferenceVoltage, SZDouble ReferenceTorque)>
            maxMotorCurves)
    {
        // No argument is checked here. A null list passed for maxMotorCurves makes the
        // SequenceEqual call in Equals and the hashing of MaxMotorCurves in GetHashCode throw.
        MaxCurveShiftFactor = maxCurveShiftFactor;
        ContinuousMotorCurveMain = continuousMotorCurveMain;
        MaxMotorCurveMain = maxMotorCurveMain;
        VoltageLimitCurveMain = voltageLimitCurveMain;
        ReferenceVoltageMain = referenceVoltageMain;
        ReferenceVoltageContinuousMain = referenceVoltageContinuousMain;
        ContinuousMotorCurveSecondary = continuousMotorCurveSecondary;
        MaxMotorCurveSecondary = maxMotorCurveSecondary;
        VoltageLimitCurveSecondary = voltageLimitCurveSecondary;
        ReferenceVoltageSecondary = referenceVoltageSecondary;
        ReferenceVoltageContinuousSecondary = referenceVoltageContinuousSecondary;
        InterpolationContinuousAllowed = interpolationContinuousAllowed;
        InterpolationDirectionContinuous = interpolationDirectionContinuous;
        InterpolationDirectionMax = interpolationDirectionMax;
        MaxMotorCurves = maxMotorCurves;
    }
    
    /// <summary>
    /// Returns a copy that replaces only MaxMotorCurveMain. The copy is given the very same
    /// MaxMotorCurves list object as the source, so changing that list's contents affects both
    /// instances.
    /// </summary>
    public static MotorCurves? CopyWithMaxCurveMain(MotorCurves? source, MotorRelativeCharacteristicCurve maxMotorCurveMain)
    {
        // A null source yields null instead of throwing, so callers must null-check the result.
        if(source is null) 
            return null;

        return new MotorCurves(source.MaxCurveShiftFactor, source.ContinuousMotorCurveMain, maxMotorCurveMain,
            source.VoltageLimitCurveMain, source.ReferenceVoltageMain, source.ReferenceVoltageContinuousMain,
            source.ContinuousMotorCurveSecondary, source.MaxMotorCurveSecondary, source.VoltageLimitCurveSecondary,
            source.ReferenceVoltageSecondary, source.ReferenceVoltageContinuousSecondary, 
            source.InterpolationContinuousAllowed, source.InterpolationDirectionContinuous, source.InterpolationDirectionMax,
            source.MaxMotorCurves);
    }
    
    /// <summary>
    /// Same pattern as CopyWithMaxCurveMain, but it replaces ContinuousMotorCurveMain and keeps
    /// MaxMotorCurveMain from the source.
    /// </summary>
    public static MotorCurves? CopyWithContinuousCurveMain(MotorCurves? source, MotorRelativeCharacteristicCurve continuousMotorCurveMain)
    {
        if(source is null) 
            return null;

        return new MotorCurves(source.MaxCurveShiftFactor, continuousMotorCurveMain, source.MaxMotorCurveMain,
            source.VoltageLimitCurveMain, source.ReferenceVoltageMain, source.ReferenceVoltageContinuousMain,
            source.ContinuousMotorCurveSecondary, source.MaxMotorCurveSecondary, source.VoltageLimitCurveSecondary,
            source.ReferenceVoltageSecondary, source.ReferenceVoltageContinuousSecondary, 
            source.InterpolationContinuousAllowed, source.InterpolationDirectionContinuous, source.InterpolationDirectionMax,
            source.MaxMotorCurves);
    }

    /// <summary>
    /// Called only from Equals(object) after the type check. The two-argument Equals calls resolve
    /// to the static object.Equals, which treats two null curves as equal before it calls the
    /// curve's own Equals.
    /// </summary>
    private bool Equals(MotorCurves? other)
    {
        if (other is null)
            return false;

        // The && chain stops at the first mismatch, so cheap scalar checks placed earlier spare
        // later curve and list comparisons. Doubles, including the nullable continuous voltages,
        // go through Compare.Double.IsEqual rather than ==.
        return Compare.Double.IsEqual(MaxCurveShiftFactor, other.MaxCurveShiftFactor) &&
               Equals(ContinuousMotorCurveMain, other.ContinuousMotorCurveMain) &&
               Equals(MaxMotorCurveMain, other.MaxMotorCurveMain) &&
               Equals(VoltageLimitCurveMain, other.VoltageLimitCurveMain) &&
               Compare.Double.IsEqual(ReferenceVoltageMain, other.ReferenceVoltageMain) &&
               Compare.Double.IsEqual(ReferenceVoltageContinuousMain, other.ReferenceVoltageContinuousMain) &&
               Equals(ContinuousMotorCurveSecondary, other.ContinuousMotorCurveSecondary) &&
               Equals(MaxMotorCurveSecondary, other.MaxMotorCurveSecondary) &&
               Equals(VoltageLimitCurveSecondary, other.VoltageLimitCurveSecondary) &&
               Compare.Double.IsEqual(ReferenceVoltageSecondary, other.ReferenceVoltageSecondary) &&
               Compare.Double.IsEqual(ReferenceVoltageContinuousSecondary, other.ReferenceVoltageContinuousSecondary) &&
               InterpolationContinuousAllowed == other.InterpolationContinuousAllowed &&
               InterpolationDirectionContinuous == other.InterpolationDirectionContinuous &&
               InterpolationDirectionMax == other.InterpolationDirectionMax &&
               MaxMotorCurves.SequenceEqual(other.MaxMotorCurves);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;

        // The same reference returns true without walking all fifteen comparisons.
        if (ReferenceEquals(this, obj))
            return true;

        // Because the class is sealed, the type test is equivalent to obj being a MotorCurves, so
        // the cast cannot fail.
        return obj.GetType() == this.GetType() && Equals((MotorCurves)obj);
    }

    public override int GetHashCode()
    {
        // HashCode mixes each added value in order, so reordering the Add calls changes the result
        // but not its agreement with Equals.
        var hash = new HashCode();
        
        hash.Add( MaxCurveShiftFactor);
        hash.Add(ContinuousMotorCurveMain);
        hash.Add(MaxMotorCurveMain);
        hash.Add(VoltageLimitCurveMain);
        hash.Add(ReferenceVoltageMain);
        hash.Add(ReferenceVoltageContinuousMain);
        hash.Add(ContinuousMotorCurveSecondary);
        hash.Add(MaxMotorCurveSecondary);
        hash.Add(VoltageLimitCurveSecondary);
        hash.Add(ReferenceVoltageSecondary);
        hash.Add(ReferenceVoltageContinuousSecondary);
        hash.Add(InterpolationContinuousAllowed);
        hash.Add(InterpolationDirectionContinuous);
        hash.Add(InterpolationDirectionMax);
        // List<T> hashes by reference, so adding the list itself would give equal instances
        // holding different lists different hashes. The enumerable hash is used in its place.
        hash.Add(MaxMotorCurves.GetEnumerableHashCode());
        
        return hash.ToHashCode();
    }
}
