/*
 * Holds eight pass/fail results from checking a motor against a load, one per criterion, and folds
 * them into combined states. An instance can start with every result set to Ok, with every result
 * set to one given value, or with each result passed in separately. After construction the results
 * have no setter, so the static copy helpers build a new instance with one result replaced. Custom
 * ISerializable support writes each result under its property name and reads it back by that name.
 * Equals and GetHashCode both cover all eight results, so instances with the same results compare
 * equal and hash alike.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Shared.Motor.DomainModel;

/// <summary>
/// Because the class implements ISerializable, the formatter calls GetObjectData and the
/// (SerializationInfo, StreamingContext) constructor instead of copying fields by itself.
/// </summary>
[Serializable]
public class MotorDimensioningStatusLoadMotor : EqualityComparerBase<MotorDimensioningStatusLoadMotor>, ISerializable
{
    #region Methods

    #region public methods

    /// <summary>
    /// Each of the eight results is init-only: it can be set in a constructor or an object
    /// initializer but not later. To change one, build a new instance.
    /// </summary>
    public ValidationResult Ok_Mot_thermal_Utilization { get; init; }

    public ValidationResult Ok_Mot_WorkLoad_Max_Mechanic { get; init; }

    public ValidationResult Ok_Mot_WorkLoad_Max_Utilization { get; init; }

    public ValidationResult Ok_Mot_WorkSpeed_Max { get; init; }

    /// <summary>
    /// This result and Ok_Mot_Static_WorkLoad_Thermal are the two that
    /// SumStateWithoutThermalStaticTorqueAndInertiaRatio leaves out.
    /// </summary>
    public ValidationResult Ok_Mot_Mass_Inertia_Ratio { get; init; }
    public ValidationResult Ok_Mot_Static_WorkLoad_Thermal { get; init; }
    public ValidationResult Ok_Mot_Speed_Utilization { get; init; }
    public ValidationResult Ok_Mot_Overload_Utilization { get; init; }

    /// <summary>
    /// The parameters are positional and all of the same type, so swapping two arguments still
    /// compiles but stores results under the wrong properties. Both copy helpers rely on this exact
    /// order.
    /// </summary>
    public MotorDimensioningStatusLoadMotor(
        ValidationResult okThermalUtilization,
        ValidationResult okWorkLoadMaxMechanic,
        ValidationResult okWorkLoadMaxUtilization,
        ValidationResult okWorkSpeedMax,
        ValidationResult okMassInertiaRatio,
        ValidationResult okStaticWorkLoadThermal,
        ValidationResult okMotSpeedUtilization,
        ValidationResult okMotOverloadUtilization)
    {
        Ok_Mot_thermal_Utilization = okThermalUtilization;
        Ok_Mot_WorkLoad_Max_Mechanic = okWorkLoadMaxMechanic;
        Ok_Mot_WorkLoad_Max_Utilization = okWorkLoadMaxUtilization;
        Ok_Mot_WorkSpeed_Max = okWorkSpeedMax;

        Ok_Mot_Mass_Inertia_Ratio = okMassInertiaRatio;
        Ok_Mot_Static_WorkLoad_Thermal = okStaticWorkLoadThermal;
        Ok_Mot_Speed_Utilization = okMotSpeedUtilization;
        Ok_Mot_Overload_Utilization = okMotOverloadUtilization;
    }

    
    /// <summary>
    /// Starting point where every criterion passes. Callers can set individual results through an
    /// object initializer or replace them with the copy helpers.
    /// </summary>
    public MotorDimensioningStatusLoadMotor()
    {
        Ok_Mot_WorkLoad_Max_Utilization = ValidationResult.Ok;
        Ok_Mot_WorkSpeed_Max = ValidationResult.Ok;
        Ok_Mot_thermal_Utilization = ValidationResult.Ok;
        Ok_Mot_WorkLoad_Max_Mechanic = ValidationResult.Ok;
        Ok_Mot_Mass_Inertia_Ratio = ValidationResult.Ok;
        Ok_Mot_Static_WorkLoad_Thermal = ValidationResult.Ok;
        Ok_Mot_Speed_Utilization = ValidationResult.Ok;
        Ok_Mot_Overload_Utilization = ValidationResult.Ok;
    }

    /// <summary>
    /// Creates a copy of the current instance with the specified SpeedUtilization result
    /// </summary>
    /// <param name="source">The source instance to copy from</param>
    /// <param name="okSpeedUtilization">The new SpeedUtilization result</param>
    /// <returns>A new instance with the updated SpeedUtilization result</returns>
    public static MotorDimensioningStatusLoadMotor CreateCopyWithSpeedUtilization(
        MotorDimensioningStatusLoadMotor source,
        ValidationResult okSpeedUtilization)
    {
        // A null source gives back null rather than an exception, so callers must check the
        // result.
        if(source is null)
        {
            return null;
        }
        
        // Copies seven results from the source and puts the new value in the seventh position,
        // which the full constructor assigns to Ok_Mot_Speed_Utilization.
        return new MotorDimensioningStatusLoadMotor(
            source.Ok_Mot_thermal_Utilization,
            source.Ok_Mot_WorkLoad_Max_Mechanic,
            source.Ok_Mot_WorkLoad_Max_Utilization,
            source.Ok_Mot_WorkSpeed_Max,
            source.Ok_Mot_Mass_Inertia_Ratio,
            source.Ok_Mot_Static_WorkLoad_Thermal,
            okSpeedUtilization,
            source.Ok_Mot_Overload_Utilization);
    }

    /// <summary>
    /// Creates a copy of the current instance with the specified OverloadUtilization result
    /// </summary>
    /// <param name="source">The source instance to copy from</param>
    /// <param name="okOverloadUtilization">The new OverloadUtilization result</param>
    /// <returns>A new instance with the updated OverloadUtilization result</returns>
    public static MotorDimensioningStatusLoadMotor CreateCopyWithOverloadUtilization(
        MotorDimensioningStatusLoadMotor source,
        ValidationResult okOverloadUtilization)
    {
        if(source is null)
        {
            return null;
        }

        // Copies the first seven results unchanged and puts the new value in the last position,
        // which the full constructor assigns to Ok_Mot_Overload_Utilization.
        return new MotorDimensioningStatusLoadMotor(
            source.Ok_Mot_thermal_Utilization,
            source.Ok_Mot_WorkLoad_Max_Mechanic,
            source.Ok_Mot_WorkLoad_Max_Utilization,
            source.Ok_Mot_WorkSpeed_Max,
            source.Ok_Mot_Mass_Inertia_Ratio,
            source.Ok_Mot_Static_WorkLoad_Thermal,
            source.Ok_Mot_Speed_Utilization,
            okOverloadUtilization);
    }


    #region ISerializable

    /// <summary>
    /// Entries are matched by property name, so renaming a property breaks reading of data written
    /// under the old name. An unknown name is skipped. A property with no entry keeps the default
    /// value of ValidationResult, not ValidationResult.Ok, because the parameterless constructor
    /// does not run here.
    /// </summary>
    public MotorDimensioningStatusLoadMotor(SerializationInfo info, StreamingContext context)
    {
        // Walking the entries that are present, instead of asking for each name, avoids the
        // SerializationException that GetValue throws for a missing name. This lets data that
        // lacks some results still load.
        SerializationInfoEnumerator enumerator = info.GetEnumerator();
        while (enumerator.MoveNext())
        {
            SerializationEntry entry = enumerator.Current;
            switch (entry.Name)
            {
                case nameof(Ok_Mot_thermal_Utilization):
                    Ok_Mot_thermal_Utilization = (ValidationResult)info.GetValue(nameof(Ok_Mot_thermal_Utilization), Ok_Mot_thermal_Utilization.GetType());
                    break;

                case nameof(Ok_Mot_WorkLoad_Max_Mechanic):
                    Ok_Mot_WorkLoad_Max_Mechanic = (ValidationResult)info.GetValue(nameof(Ok_Mot_WorkLoad_Max_Mechanic), Ok_Mot_WorkLoad_Max_Mechanic.GetType());
                    break;

                case nameof(Ok_Mot_WorkLoad_Max_Utilization):
                    Ok_Mot_WorkLoad_Max_Utilization = (ValidationResult)info.GetValue(nameof(Ok_Mot_WorkLoad_Max_Utilization), Ok_Mot_WorkLoad_Max_Utilization.GetType());
                    break;

                case nameof(Ok_Mot_WorkSpeed_Max):
                    Ok_Mot_WorkSpeed_Max = (ValidationResult)info.GetValue(nameof(Ok_Mot_WorkSpeed_Max), Ok_Mot_WorkSpeed_Max.GetType());
                    break;

                case nameof(Ok_Mot_Mass_Inertia_Ratio):
                    Ok_Mot_Mass_Inertia_Ratio = (ValidationResult)info.GetValue(nameof(Ok_Mot_Mass_Inertia_Ratio), Ok_Mot_Mass_Inertia_Ratio.GetType());
                    break;

                case nameof(Ok_Mot_Static_WorkLoad_Thermal):
                    Ok_Mot_Static_WorkLoad_Thermal = (ValidationResult)info.GetValue(nameof(Ok_Mot_Static_WorkLoad_Thermal), Ok_Mot_Static_WorkLoad_Thermal.GetType());
                    break;

                case nameof(Ok_Mot_Speed_Utilization):
                    Ok_Mot_Speed_Utilization = (ValidationResult)info.GetValue(nameof(Ok_Mot_Speed_Utilization), Ok_Mot_Speed_Utilization.GetType());
                    break;

                case nameof(Ok_Mot_Overload_Utilization):
                    Ok_Mot_Overload_Utilization = (ValidationResult)info.GetValue(nameof(Ok_Mot_Overload_Utilization), Ok_Mot_Overload_Utilization.GetType());
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Gives all eight criteria the same result in one step. SumState then receives a list of eight
    /// identical values.
    /// </summary>
    public MotorDimensioningStatusLoadMotor(ValidationResult validationResult)
    {
        Ok_Mot_WorkLoad_Max_Utilization = validationResult;
        Ok_Mot_WorkSpeed_Max = validationResult;
        Ok_Mot_thermal_Utilization = validationResult;
        Ok_Mot_WorkLoad_Max_Mechanic = validationResult;

        Ok_Mot_Mass_Inertia_Ratio = validationResult;
        Ok_Mot_Static_WorkLoad_Thermal = validationResult;

        Ok_Mot_Speed_Utilization = validationResult;
        Ok_Mot_Overload_Utilization = validationResult;
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Rejects a null info up front with a named argument exception, before any AddValue call
        // would fail on it.
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info), "serialization info is null");
        }

        // The names written here must match the case labels in the deserialization constructor.
        // Using nameof on both sides keeps them in step when a property is renamed in code, but
        // data already stored still carries the old name.
        info.AddValue(nameof(Ok_Mot_thermal_Utilization), Ok_Mot_thermal_Utilization, Ok_Mot_thermal_Utilization.GetType());
        info.AddValue(nameof(Ok_Mot_WorkLoad_Max_Mechanic), Ok_Mot_WorkLoad_Max_Mechanic, Ok_Mot_WorkLoad_Max_Mechanic.GetType());
        info.AddValue(nameof(Ok_Mot_WorkLoad_Max_Utilization), Ok_Mot_WorkLoad_Max_Utilization, Ok_Mot_WorkLoad_Max_Utilization.GetType());
        info.AddValue(nameof(Ok_Mot_WorkSpeed_Max), Ok_Mot_WorkSpeed_Max, Ok_Mot_WorkSpeed_Max.GetType());

        info.AddValue(nameof(Ok_Mot_Mass_Inertia_Ratio), Ok_Mot_Mass_Inertia_Ratio, Ok_Mot_Mass_Inertia_Ratio.GetType());
        info.AddValue(nameof(Ok_Mot_Static_WorkLoad_Thermal), Ok_Mot_Static_WorkLoad_Thermal, Ok_Mot_Static_WorkLoad_Thermal.GetType());

        info.AddValue(nameof(Ok_Mot_Speed_Utilization), Ok_Mot_Speed_Utilization, Ok_Mot_Speed_Utilization.GetType());
        info.AddValue(nameof(Ok_Mot_Overload_Utilization), Ok_Mot_Overload_Utilization, Ok_Mot_Overload_Utilization.GetType());
    }

    #endregion

    /// <summary>
    /// Builds a new list of all eight results on every read and passes it to
    /// SumStateCalculator.GetSumState. The combined state is not stored on the instance.
    /// </summary>
    public ValidationResult SumState => SumStateCalculator.GetSumState(new List<ValidationResult>
    {
        Ok_Mot_WorkLoad_Max_Utilization,
        Ok_Mot_WorkSpeed_Max,
        Ok_Mot_thermal_Utilization,
        Ok_Mot_WorkLoad_Max_Mechanic,
        Ok_Mot_Mass_Inertia_Ratio,
        Ok_Mot_Static_WorkLoad_Thermal,
        Ok_Mot_Speed_Utilization,
        Ok_Mot_Overload_Utilization
    });

    /// <summary>
    /// Works like SumState, but the list has six entries and leaves out Ok_Mot_Mass_Inertia_Ratio
    /// and Ok_Mot_Static_WorkLoad_Thermal. Ok_Mot_thermal_Utilization is still included.
    /// </summary>
    public ValidationResult SumStateWithoutThermalStaticTorqueAndInertiaRatio => 
        SumStateCalculator.GetSumState(
        [
            Ok_Mot_WorkLoad_Max_Utilization,
            Ok_Mot_WorkSpeed_Max,
            Ok_Mot_thermal_Utilization,
            Ok_Mot_WorkLoad_Max_Mechanic,
            Ok_Mot_Speed_Utilization,
            Ok_Mot_Overload_Utilization
        ]);

    #region overrides

    /// <summary>
    /// Compares every one of the eight results with ==. The ReferenceEquals check returns early
    /// when an instance is compared with itself, and the type pattern makes any object of another
    /// type unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is null) return false;

        return obj is MotorDimensioningStatusLoadMotor other &&
               Ok_Mot_thermal_Utilization == other.Ok_Mot_thermal_Utilization &&
               Ok_Mot_WorkLoad_Max_Mechanic == other.Ok_Mot_WorkLoad_Max_Mechanic &&
               Ok_Mot_WorkLoad_Max_Utilization == other.Ok_Mot_WorkLoad_Max_Utilization &&
               Ok_Mot_WorkSpeed_Max == other.Ok_Mot_WorkSpeed_Max &&
               Ok_Mot_Mass_Inertia_Ratio == other.Ok_Mot_Mass_Inertia_Ratio &&
               Ok_Mot_Static_WorkLoad_Thermal == other.Ok_Mot_Static_WorkLoad_Thermal &&
               Ok_Mot_Speed_Utilization == other.Ok_Mot_Speed_Utilization &&
               Ok_Mot_Overload_Utilization == other.Ok_Mot_Overload_Utilization;
    }

    /// <summary>
    /// The hash takes the same eight values that Equals compares, so equal instances produce equal
    /// hashes. Adding or removing a result means updating Equals, this method, GetObjectData, the
    /// deserialization constructor and both sum states together.
    /// </summary>
    public override int GetHashCode()
    {
        HashCode hash = new HashCode();
        hash.Add(Ok_Mot_thermal_Utilization);
        hash.Add(Ok_Mot_WorkLoad_Max_Mechanic);
        hash.Add(Ok_Mot_WorkLoad_Max_Utilization);
        hash.Add(Ok_Mot_WorkSpeed_Max);
        hash.Add(Ok_Mot_Mass_Inertia_Ratio);
        hash.Add(Ok_Mot_Static_WorkLoad_Thermal);
        hash.Add(Ok_Mot_Speed_Utilization);
        hash.Add(Ok_Mot_Overload_Utilization);
        return hash.ToHashCode();
    }

    #endregion

    #endregion

    #endregion
}
