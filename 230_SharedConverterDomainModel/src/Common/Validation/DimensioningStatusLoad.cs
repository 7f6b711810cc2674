/*
 * Holds the converter's load checks: eight ValidationResult values for utilization, current and
 * output frequency, plus two bool flags for overload and operation at 0 Hz. It offers three ways
 * to build an instance: all results Ok, each value given separately, or one value for all eight
 * results. Serialization follows the same name-keyed scheme as the other status parts, so it can
 * share one SerializationInfo with them. Equality, hashing and cloning cover all ten values, and
 * the containing status combines six of them into its Ok_Load sum.
 */
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.Common.Validation;

/// <summary>
///     Represents convert output values regarding to load (current and frequency)
/// </summary>
[Serializable]
public class DimensioningStatusLoad : EqualityComparerBase<DimensioningStatusLoad>, ISerializable, ICloneable<DimensioningStatusLoad>
{
    public ValidationResult Ok_Converter_Thermal_Utilization { get; }
    public ValidationResult Ok_Converter_Current_Max_Utilization { get; }
    public ValidationResult Ok_Converter_Current_Continuous { get; }
    public ValidationResult Ok_Converter_Current_Max { get; }
    public ValidationResult Ok_Converter_MaxOutputFrequency { get; }
    public ValidationResult Ok_Converter_OutputFrequencyContinuous { get; }
    public ValidationResult Ok_Converter_Current_MaxRegenerative { get; }
    public ValidationResult Ok_Converter_Overload_Calculated { get; }
    /// <summary>
    /// Unlike the results above, this is a plain bool; the parameterless constructor sets it to
    /// false.
    /// </summary>
    public bool Ok_Converter_Overload { get; }


    /// <summary>
    /// The parameterless constructor sets this to true, while the single-value constructor leaves
    /// it false.
    /// </summary>
    public bool Ok_Converter_OperatingAt0Hz { get; }


    /// <summary>
    /// Every result is Ok; the two flags get opposite values, Overload false and OperatingAt0Hz
    /// true.
    /// </summary>
    public DimensioningStatusLoad()
    {
        Ok_Converter_Thermal_Utilization = ValidationResult.Ok;
        Ok_Converter_Current_Max_Utilization = ValidationResult.Ok;
        Ok_Converter_MaxOutputFrequency = ValidationResult.Ok;
        Ok_Converter_OutputFrequencyContinuous = ValidationResult.Ok;
        Ok_Converter_Current_Continuous = ValidationResult.Ok;
        Ok_Converter_Current_Max = ValidationResult.Ok;
        Ok_Converter_Overload_Calculated = ValidationResult.Ok;
        Ok_Converter_Overload = false;
        Ok_Converter_Current_MaxRegenerative = ValidationResult.Ok;
        Ok_Converter_OperatingAt0Hz = true;
    }

    /// <summary>
    /// The parameter order differs from the property order, so match arguments by position
    /// carefully. For example, okContinuousCurrent is the fifth parameter although
    /// Ok_Converter_Current_Continuous is the third property. Clone depends on this exact order.
    /// </summary>
    public DimensioningStatusLoad(
        ValidationResult okThermalUtilization,
        ValidationResult okCurrentMaxUtilization,
        ValidationResult okMaxOutputFrequency,
        ValidationResult okOutputFrequencyContinuous,
        ValidationResult okContinuousCurrent,
        ValidationResult okMaxCurrent,
        ValidationResult okOverloadCalculated,
        bool overload,
        ValidationResult okMaxRegenerativeCurrent,
        bool okOperatingAt0Hz)
    {
        Ok_Converter_Thermal_Utilization = okThermalUtilization;
        Ok_Converter_Current_Max_Utilization = okCurrentMaxUtilization;
        Ok_Converter_MaxOutputFrequency = okMaxOutputFrequency;
        Ok_Converter_OutputFrequencyContinuous = okOutputFrequencyContinuous;
        Ok_Converter_Current_Continuous = okContinuousCurrent;
        Ok_Converter_Current_Max = okMaxCurrent;
        Ok_Converter_Overload_Calculated = okOverloadCalculated;
        Ok_Converter_Overload = overload;
        Ok_Converter_Current_MaxRegenerative = okMaxRegenerativeCurrent;
        Ok_Converter_OperatingAt0Hz = okOperatingAt0Hz;
    }

    /// <summary>
    /// Sets all eight results to one value, for example marking the whole load as failed. Both
    /// bool flags are not set, so they keep their type defaults; Ok_Converter_OperatingAt0Hz is
    /// false here, whereas the parameterless constructor makes it true.
    /// </summary>
    public DimensioningStatusLoad(ValidationResult validationResult)
    {
        Ok_Converter_Thermal_Utilization = validationResult;
        Ok_Converter_Current_Max_Utilization = validationResult;
        Ok_Converter_MaxOutputFrequency = validationResult;
        Ok_Converter_OutputFrequencyContinuous = validationResult;
        Ok_Converter_Current_Continuous = validationResult;
        Ok_Converter_Current_Max = validationResult;
        Ok_Converter_Current_MaxRegenerative = validationResult;
        Ok_Converter_Overload_Calculated = validationResult;
    }

    /// <summary>
    /// Walks every entry and keeps only the ten names it knows, so entries from other status
    /// objects in the same info are skipped. A value that is missing stays at its type default,
    /// which leaves OperatingAt0Hz false.
    /// </summary>
    public DimensioningStatusLoad(SerializationInfo info, StreamingContext context)
    {
        SerializationInfoEnumerator serializationInfoEnumerator = info.GetEnumerator();
        while (serializationInfoEnumerator.MoveNext())
        {
            SerializationEntry serializationEntry = serializationInfoEnumerator.Current;
            switch (serializationEntry.Name)
            {
                case nameof(Ok_Converter_Thermal_Utilization):
                    Ok_Converter_Thermal_Utilization = (ValidationResult)info.GetValue(nameof(Ok_Converter_Thermal_Utilization), typeof(ValidationResult));
                    break;

                case nameof(Ok_Converter_Current_Max_Utilization):
                    Ok_Converter_Current_Max_Utilization = (ValidationResult)info.GetValue(nameof(Ok_Converter_Current_Max_Utilization), typeof(ValidationResult));
                    break;

                case nameof(Ok_Converter_MaxOutputFrequency):
                    Ok_Converter_MaxOutputFrequency = (ValidationResult)info.GetValue(nameof(Ok_Converter_MaxOutputFrequency), typeof(ValidationResult));
                    break;

                case nameof(Ok_Converter_OutputFrequencyContinuous):
                    Ok_Converter_OutputFrequencyContinuous = (ValidationResult)info.GetValue(nameof(Ok_Converter_OutputFrequencyContinuous), typeof(ValidationResult));
                    break;

                case nameof(Ok_Converter_Current_Continuous):
                    Ok_Converter_Current_Continuous = (ValidationResult)info.GetValue(nameof(Ok_Converter_Current_Continuous), typeof(ValidationResult));
                    break;

                case nameof(Ok_Converter_Current_Max):
                    Ok_Converter_Current_Max = (ValidationResult)info.GetValue(nameof(Ok_Converter_Current_Max), typeof(ValidationResult));
                    break;

                case nameof(Ok_Converter_Overload_Calculated):
                    Ok_Converter_Overload_Calculated = (ValidationResult)info.GetValue(nameof(Ok_Converter_Overload_Calculated), typeof(ValidationResult));
                    break;

                case nameof(Ok_Converter_Overload):
                    // The two bool flags are stored as bool and unboxed directly, not read as
                    // ValidationResult.
                    Ok_Converter_Overload = (bool)info.GetValue(nameof(Ok_Converter_Overload), typeof(bool));
                    break;

                case nameof(Ok_Converter_Current_MaxRegenerative):
                    Ok_Converter_Current_MaxRegenerative =
                        (ValidationResult)info.GetValue(nameof(Ok_Converter_Current_MaxRegenerative), typeof(ValidationResult));
                    break;

                case nameof(Ok_Converter_OperatingAt0Hz):
                    Ok_Converter_OperatingAt0Hz = (bool)info.GetValue(nameof(Ok_Converter_OperatingAt0Hz), typeof(bool));
                    break;
            }
        }
    }

    /// <summary>
    /// Each value is written under its runtime type, so both flags go in as Boolean and the results
    /// as ValidationResult, matching the casts used in the deserializing constructor.
    /// </summary>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
            throw new ArgumentNullException(nameof(info), "serialization info is null");

        info.AddValue(nameof(Ok_Converter_Thermal_Utilization), Ok_Converter_Thermal_Utilization, Ok_Converter_Thermal_Utilization.GetType());
        info.AddValue(nameof(Ok_Converter_Current_Max_Utilization), Ok_Converter_Current_Max_Utilization, Ok_Converter_Current_Max_Utilization.GetType());
        info.AddValue(nameof(Ok_Converter_MaxOutputFrequency), Ok_Converter_MaxOutputFrequency, Ok_Converter_MaxOutputFrequency.GetType());
        info.AddValue(nameof(Ok_Converter_OutputFrequencyContinuous), Ok_Converter_OutputFrequencyContinuous, Ok_Converter_OutputFrequencyContinuous.GetType());
        info.AddValue(nameof(Ok_Converter_Current_Continuous), Ok_Converter_Current_Continuous, Ok_Converter_Current_Continuous.GetType());
        info.AddValue(nameof(Ok_Converter_Current_Max), Ok_Converter_Current_Max, Ok_Converter_Current_Max.GetType());
        info.AddValue(nameof(Ok_Converter_Overload_Calculated), Ok_Converter_Overload_Calculated, Ok_Converter_Overload_Calculated.GetType());
        info.AddValue(nameof(Ok_Converter_Overload), Ok_Converter_Overload, Ok_Converter_Overload.GetType());
        info.AddValue(nameof(Ok_Converter_Current_MaxRegenerative), Ok_Converter_Current_MaxRegenerative, Ok_Converter_Current_MaxRegenerative.GetType());
        info.AddValue(nameof(Ok_Converter_OperatingAt0Hz), Ok_Converter_OperatingAt0Hz, Ok_Converter_OperatingAt0Hz.GetType());
    }

    /// <summary>
    /// Compares all ten values, including both bool flags, and returns false at the first
    /// difference.
    /// </summary>
    public override bool Equals(object? obj)
    {
        // If parameter is null return false.
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
            return true;

        if (obj is not DimensioningStatusLoad other)
        {
            return false;
        }

        // Return true if the fields match:
        if (Ok_Converter_Thermal_Utilization != other.Ok_Converter_Thermal_Utilization)
            return false;
        if (Ok_Converter_Current_Max_Utilization != other.Ok_Converter_Current_Max_Utilization)
            return false;
        if (Ok_Converter_MaxOutputFrequency != other.Ok_Converter_MaxOutputFrequency)
            return false;
        if (Ok_Converter_OutputFrequencyContinuous != other.Ok_Converter_OutputFrequencyContinuous)
            return false;
        if (Ok_Converter_Current_Continuous != other.Ok_Converter_Current_Continuous)
            return false;
        if (Ok_Converter_Current_Max != other.Ok_Converter_Current_Max)
            return false;
        if (Ok_Converter_Overload_Calculated != other.Ok_Converter_Overload_Calculated)
            return false;
        if (Ok_Converter_Overload != other.Ok_Converter_Overload)
            return false;
        if (Ok_Converter_Current_MaxRegenerative != other.Ok_Converter_Current_MaxRegenerative)
            return false;
        if (Ok_Converter_OperatingAt0Hz != other.Ok_Converter_OperatingAt0Hz)
            return false;

        return true;
    }

    /// <summary>
    /// Uses a HashCode builder because ten values are more than the eight that HashCode.Combine
    /// accepts. The order of the Add calls differs from Equals, which is harmless as long as both
    /// cover the same set of values.
    /// </summary>
    public override int GetHashCode()
    {
        HashCode hash = new();
        hash.Add(Ok_Converter_Thermal_Utilization);
        hash.Add(Ok_Converter_Current_Max_Utilization);
        hash.Add(Ok_Converter_Current_Continuous);
        hash.Add(Ok_Converter_Current_Max);
        hash.Add(Ok_Converter_MaxOutputFrequency);
        hash.Add(Ok_Converter_OutputFrequencyContinuous);
        hash.Add(Ok_Converter_Current_MaxRegenerative);
        hash.Add(Ok_Converter_Overload_Calculated);
        hash.Add(Ok_Converter_Overload);
        hash.Add(Ok_Converter_OperatingAt0Hz);
        return hash.ToHashCode();
    }

    /// <summary>
    /// Arguments follow the constructor's parameter order, not the property order. For example, the
    /// third argument is the max output frequency and the fifth is the continuous current.
    /// </summary>
    public DimensioningStatusLoad Clone()
    {
        return new DimensioningStatusLoad(
            Ok_Converter_Thermal_Utilization,
            Ok_Converter_Current_Max_Utilization,
            Ok_Converter_MaxOutputFrequency,
            Ok_Converter_OutputFrequencyContinuous,
            Ok_Converter_Current_Continuous,
            Ok_Converter_Current_Max,
            Ok_Converter_Overload_Calculated,
            Ok_Converter_Overload,
            Ok_Converter_Current_MaxRegenerative,
            Ok_Converter_OperatingAt0Hz);
    }
}
