/*
 * Holds the inputs that decide how a motion profile chart is drawn: size, model type, motor flags,
 * per-segment motor load data and named point curves. The visibility checks look for specific keys
 * in the curve dictionary. Motor output visibility instead depends on whether a geared motor is
 * selected. Equality and hashing cover every property, comparing the two collections through
 * helper extensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;

namespace Desktop.Load.UI.PrintingNewGen;

public sealed class MotionProfileCurveProperties : IEquatable<MotionProfileCurveProperties>
{
    public int Width { get; init; }

    public int Height { get; init; }

    public ModelType ModelType { get; init; }

    public bool IsMotorSelected { get; init; }

    public bool IsGearedMotor { get; init; }

    public bool IsAdapterGearMotor { get; init; }

    public bool IsLoadDistributionActive { get; init; }

    public List<SegmentLoadDataOnMotorOutput> MotorLoadData { get; init; }

    public Dictionary<string, ICollection<CurvePoint2D>> MotionProfileCurves { get; init; }

    public bool IsMotionProfileVisible()
    {
        // A null dictionary gives false; otherwise only the key's presence matters, not how many
        // points the curve has.
        return MotionProfileCurves?.ContainsKey("LocationCurve") ?? false;
    }

    public bool IsFirstTransmissionVisible()
    {
        return MotionProfileCurves?.ContainsKey("External1SpeedCurve") ?? false;
    }

    public bool IsSecondTransmissionVisible()
    {
        return MotionProfileCurves?.ContainsKey("External2SpeedCurve") ?? false;
    }

    public bool IsMotorOutputVisible()
    {
        if (MotionProfileCurves == null)
        {
            return false;
        }

        // A selected geared motor is shown from non-empty load data rather than the shaft speed
        // curve, so a geared motor with an empty list gives false even if "MotorShaftSpeedCurve"
        // exists.
        return IsMotorSelected && IsGearedMotor
            ? MotorLoadData != null && MotorLoadData.Any()
            : MotionProfileCurves?.ContainsKey("MotorShaftSpeedCurve") ?? false;
    }

    public bool IsMotorGearOutputVisible()
    {
        // Unlike the other checks, this ignores the curve dictionary entirely.
        return IsMotorSelected && IsGearedMotor;
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as MotionProfileCurveProperties);
    }

    public bool Equals(MotionProfileCurveProperties other)
    {
        // Collections are compared through helper extensions rather than by reference.
        return other != null && Width.Equals(other.Width) && Height.Equals(other.Height) && ModelType == other.ModelType
               && IsMotorSelected == other.IsMotorSelected && IsGearedMotor == other.IsGearedMotor
               && IsAdapterGearMotor == other.IsAdapterGearMotor
               && IsLoadDistributionActive == other.IsLoadDistributionActive
               && MotorLoadData.SequenceEqualSafe(other.MotorLoadData)
               && MotionProfileCurves.DictionariesEqual(other.MotionProfileCurves);
    }

    public override int GetHashCode()
    {
        // Feeds the same nine values that Equals compares.
        HashCode hashCode = new();
        hashCode.Add(Width);
        hashCode.Add(Height);
        hashCode.Add(ModelType);
        hashCode.Add(IsMotorSelected);
        hashCode.Add(IsGearedMotor);
        hashCode.Add(IsAdapterGearMotor);
        hashCode.Add(IsLoadDistributionActive);
        hashCode.Add(MotorLoadData.GetEnumerableHashCode());
        hashCode.Add(MotionProfileCurves.GetEnumerableHashCode());
        return hashCode.ToHashCode();
    }
}
