/*
 * Records five adapter checks as read-only ValidationResult values: maximum torque, continuous
 * torque, maximum speed, and torque and speed on a braking ramp. It folds them into one overall
 * result. The values come from the defaults, from the caller, or from serialized data.
 * GetObjectData writes that data and the serialization constructor reads it under the same nameof
 * keys. Equality and hashing use exactly these five values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.GearedMotor.Adapter;

/// <summary>
/// Because the class is both Serializable and ISerializable, the runtime serializer calls
/// GetObjectData and the (SerializationInfo, StreamingContext) constructor instead of copying
/// fields.
/// </summary>
[Serializable]
public class GearBoxAdapterDimensioningStatus : EqualityComparerBase<GearBoxAdapterDimensioningStatus>,
    ISerializable
{
    public ValidationResult Ok_Adapter_Torque_Max { get; }
    public ValidationResult Ok_Adapter_Torque_Continuous { get; }
    public ValidationResult Ok_Adapter_Speed_Max { get; }
    public ValidationResult Ok_Adapter_Torque_Max_BrakingRamp { get; }
    public ValidationResult Ok_Adapter_Speed_Max_BrakingRamp { get; }

    public GearBoxAdapterDimensioningStatus()
    {
        Ok_Adapter_Torque_Max = ValidationResult.Ok;
        Ok_Adapter_Torque_Continuous = ValidationResult.Ok;
        Ok_Adapter_Speed_Max = ValidationResult.Ok;
        Ok_Adapter_Torque_Max_BrakingRamp = ValidationResult.Ok;
        Ok_Adapter_Speed_Max_BrakingRamp = ValidationResult.Ok;
    }

    /// <summary>
    /// Rebuilds the status from serialized entries, matching each entry by name. Entries with
    /// unknown names are skipped. A property whose entry is absent keeps its type's default value
    /// rather than Ok, because this constructor does not start from the parameterless one.
    /// </summary>
    public GearBoxAdapterDimensioningStatus(SerializationInfo info, StreamingContext context)
    {
        foreach (var entry in info)
        {
            switch (entry.Name)
            {
                case nameof(Ok_Adapter_Torque_Max):
                    Ok_Adapter_Torque_Max =
                        (ValidationResult)info.GetValue(nameof(Ok_Adapter_Torque_Max), Ok_Adapter_Torque_Max.GetType());
                    break;
                case nameof(Ok_Adapter_Torque_Continuous):
                    Ok_Adapter_Torque_Continuous =
                        (ValidationResult)info.GetValue(nameof(Ok_Adapter_Torque_Continuous),
                            Ok_Adapter_Torque_Continuous.GetType());
                    break;
                case nameof(Ok_Adapter_Speed_Max):
                    Ok_Adapter_Speed_Max =
                        (ValidationResult)info.GetValue(nameof(Ok_Adapter_Speed_Max), Ok_Adapter_Speed_Max.GetType());

                    break;
                case nameof(Ok_Adapter_Torque_Max_BrakingRamp):
                    Ok_Adapter_Torque_Max_BrakingRamp =
                        (ValidationResult)info.GetValue(nameof(Ok_Adapter_Torque_Max_BrakingRamp),
                            Ok_Adapter_Torque_Max_BrakingRamp.GetType());
                    break;
                case nameof(Ok_Adapter_Speed_Max_BrakingRamp):
                    Ok_Adapter_Speed_Max_BrakingRamp =
                        (ValidationResult)info.GetValue(nameof(Ok_Adapter_Speed_Max_BrakingRamp),
                            Ok_Adapter_Speed_Max_BrakingRamp.GetType());
                    break;
            }
        }
    }

    /// <summary>
    /// Takes the five results in this order: max torque, continuous torque, max speed, braking-ramp
    /// torque, braking-ramp speed. All five are ValidationResult, so swapped arguments still
    /// compile.
    /// </summary>
    public GearBoxAdapterDimensioningStatus(
        ValidationResult okTorqueMax, ValidationResult okTorqueContinuous,
        ValidationResult okSpeedMax, ValidationResult okTorqueMaxBrakingRamp,
        ValidationResult okSpeedMaxBrakingRamp)
    {
        Ok_Adapter_Torque_Max = okTorqueMax;
        Ok_Adapter_Torque_Continuous = okTorqueContinuous;
        Ok_Adapter_Speed_Max = okSpeedMax;
        Ok_Adapter_Torque_Max_BrakingRamp = okTorqueMaxBrakingRamp;
        Ok_Adapter_Speed_Max_BrakingRamp = okSpeedMaxBrakingRamp;
    }

    /// <summary>
    /// Recomputed on every read by passing the current five results to
    /// SumStateCalculator.GetSumState.
    /// </summary>
    public ValidationResult SumState => SumStateCalculator.GetSumState(new List<ValidationResult>
    {
        Ok_Adapter_Speed_Max,
        Ok_Adapter_Torque_Max,
        Ok_Adapter_Torque_Continuous,
        Ok_Adapter_Torque_Max_BrakingRamp,
        Ok_Adapter_Speed_Max_BrakingRamp,
    });

    /// <summary>
    /// Alias of SumState, so both always report the same value.
    /// </summary>
    public ValidationResult Ok_LoadAdapter => SumState;

    #region Public Methods (Implement ISerializable)

    /// <summary>
    /// Writes each result under its property name. These keys must stay equal to the case labels in
    /// the serialization constructor. Renaming a property changes its key, so data written under
    /// the old name no longer fills that property.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        info.AddValue(nameof(Ok_Adapter_Torque_Max), Ok_Adapter_Torque_Max, Ok_Adapter_Torque_Max.GetType());
        info.AddValue(nameof(Ok_Adapter_Torque_Continuous), Ok_Adapter_Torque_Continuous,
            Ok_Adapter_Torque_Continuous.GetType());
        info.AddValue(nameof(Ok_Adapter_Speed_Max), Ok_Adapter_Speed_Max, Ok_Adapter_Speed_Max.GetType());
        info.AddValue(nameof(Ok_Adapter_Torque_Max_BrakingRamp), Ok_Adapter_Torque_Max_BrakingRamp,
            Ok_Adapter_Torque_Max_BrakingRamp.GetType());
        info.AddValue(nameof(Ok_Adapter_Speed_Max_BrakingRamp), Ok_Adapter_Speed_Max_BrakingRamp,
            Ok_Adapter_Speed_Max_BrakingRamp.GetType());
    }

    /// <summary>
    /// Equal only when the other object is a GearBoxAdapterDimensioningStatus with the same five
    /// results; null or another type gives false.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not GearBoxAdapterDimensioningStatus resultToCompare)
        {
            return false;
        }

        if (Ok_Adapter_Torque_Max != resultToCompare.Ok_Adapter_Torque_Max)
        {
            return false;
        }

        if (Ok_Adapter_Torque_Continuous != resultToCompare.Ok_Adapter_Torque_Continuous)
        {
            return false;
        }

        if (Ok_Adapter_Speed_Max != resultToCompare.Ok_Adapter_Speed_Max)
        {
            return false;
        }

        if (Ok_Adapter_Torque_Max_BrakingRamp != resultToCompare.Ok_Adapter_Torque_Max_BrakingRamp)
        {
            return false;
        }

        if (Ok_Adapter_Speed_Max_BrakingRamp != resultToCompare.Ok_Adapter_Speed_Max_BrakingRamp)
        {
            return false;
        }


        return true;
    }

    /// <summary>
    /// Hashes the same five values that Equals compares, so equal statuses always produce equal
    /// hashes.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(Ok_Adapter_Torque_Max, Ok_Adapter_Torque_Continuous, Ok_Adapter_Speed_Max,
            Ok_Adapter_Torque_Max_BrakingRamp, Ok_Adapter_Speed_Max_BrakingRamp);
    }

    #endregion
}
