/*
 * Groups the four mains validation results of a frequency converter dimensioning: phases, minimum
 * voltage, maximum voltage and frequency. Ok_Applicability combines them through GetSumState.
 * FreqConvDimensioningStatus uses that combined value for its mains state and for IsCalculable.
 * The results are init-only, so an object initializer can override values a constructor set. The
 * type writes each result under its property name into a shared SerializationInfo and reads it
 * back by name, and it compares, hashes and clones on all four values.
 */
using System.Runtime.Serialization;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.FrequencyConverter;

[Serializable]
public class FreqConvDimensioningStatusMains : EqualityComparerBase<FreqConvDimensioningStatusMains>,
    ISerializable,
    ICloneable<FreqConvDimensioningStatusMains>
{
    /// <summary>
    /// Because of init, new FreqConvDimensioningStatusMains(ValidationResult.Ok) { Ok_Voltage_Max =
    /// ValidationResult.Unknown } changes one result after the uniform constructor has run.
    /// </summary>
    public ValidationResult Ok_Voltage_Min { get; init; }
    public ValidationResult Ok_Voltage_Max { get; init; }
    public ValidationResult Ok_Mains_Phases { get; init; }
    public ValidationResult Ok_Mains_Frequency { get; init; }

    public FreqConvDimensioningStatusMains()
    {
        Ok_Voltage_Min = ValidationResult.Ok;
        Ok_Voltage_Max = ValidationResult.Ok;
        Ok_Mains_Phases = ValidationResult.Ok;
        Ok_Mains_Frequency = ValidationResult.Ok;
    }

    /// <summary>
    /// Recomputed from the current four values on every read, so it never holds a separate cached
    /// state.
    /// </summary>
    public ValidationResult Ok_Applicability =>
        new List<ValidationResult>
        {
            Ok_Mains_Phases,
            Ok_Voltage_Min,
            Ok_Voltage_Max,
            Ok_Mains_Frequency
        }.GetSumState();

    /// <summary>
    /// Chains to the four-argument constructor, so all four results get the same value.
    /// </summary>
    public FreqConvDimensioningStatusMains(ValidationResult validationResult) :
        this(validationResult, validationResult, validationResult, validationResult)
    {
    }

    /// <summary>
    /// Phases comes first here, unlike in the property declarations, so a positional caller such as
    /// Clone must follow this order or values land in the wrong property.
    /// </summary>
    public FreqConvDimensioningStatusMains(
        ValidationResult okMainsPhase,
        ValidationResult okVoltageMin,
        ValidationResult okVoltageMax,
        ValidationResult okMainsFrequency)
    {
        Ok_Voltage_Min = okVoltageMin;
        Ok_Voltage_Max = okVoltageMax;
        Ok_Mains_Phases = okMainsPhase;
        Ok_Mains_Frequency = okMainsFrequency;
    }

    /// <summary>
    /// Deserialization Constructor
    /// </summary>
    public FreqConvDimensioningStatusMains(SerializationInfo info, StreamingContext context)
    {
        // Acts only on the four own names among all shared entries; a missing name leaves that
        // result at its type's default value, not Ok as in the parameterless constructor.
        SerializationInfoEnumerator enumerator = info.GetEnumerator();
        while (enumerator.MoveNext())
        {
            SerializationEntry element = enumerator.Current;
            switch (element.Name)
            {
                case nameof(Ok_Voltage_Min):
                    Ok_Voltage_Min =
                        (ValidationResult)info.GetValue(nameof(Ok_Voltage_Min), Ok_Voltage_Min.GetType());
                    break;
                case nameof(Ok_Voltage_Max):
                    Ok_Voltage_Max =
                        (ValidationResult)info.GetValue(nameof(Ok_Voltage_Max), Ok_Voltage_Max.GetType());
                    break;
                case nameof(Ok_Mains_Phases):
                    Ok_Mains_Phases =
                        (ValidationResult)info.GetValue(nameof(Ok_Mains_Phases), Ok_Mains_Phases.GetType());
                    break;
                case nameof(Ok_Mains_Frequency):
                    Ok_Mains_Frequency =
                        (ValidationResult)info.GetValue(nameof(Ok_Mains_Frequency), Ok_Mains_Frequency.GetType());
                    break;
            }
        }
    }

    /// <summary>
    /// Serialization method
    /// </summary>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new System.ArgumentNullException(nameof(info), "serialization info is null");
        }
        // Each key equals the property name the deserialization constructor switches on, so
        // renaming a property changes the key and data stored under the old name no longer
        // restores that result.
        info.AddValue(nameof(Ok_Voltage_Min), Ok_Voltage_Min, Ok_Voltage_Min.GetType());
        info.AddValue(nameof(Ok_Voltage_Max), Ok_Voltage_Max, Ok_Voltage_Max.GetType());
        info.AddValue(nameof(Ok_Mains_Phases), Ok_Mains_Phases, Ok_Mains_Phases.GetType());
        info.AddValue(nameof(Ok_Mains_Frequency), Ok_Mains_Frequency, Ok_Mains_Frequency.GetType());
    }

    /// <summary>
    /// Equal only when all four results match, the same values GetHashCode combines.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        // reference check
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // type check
        if (obj is not FreqConvDimensioningStatusMains other)
        {
            return false;
        }

        // value check
        return Ok_Voltage_Min == other.Ok_Voltage_Min &&
               Ok_Voltage_Max == other.Ok_Voltage_Max &&
               Ok_Mains_Phases == other.Ok_Mains_Phases &&
               Ok_Mains_Frequency == other.Ok_Mains_Frequency;
    }

    public override int GetHashCode() =>
        HashCode.Combine(Ok_Voltage_Min, Ok_Voltage_Max, Ok_Mains_Phases, Ok_Mains_Frequency);

    /// <summary>
    /// Arguments follow the constructor order, phases first, so each value reaches its own
    /// property.
    /// </summary>
    public FreqConvDimensioningStatusMains Clone() =>
        new(Ok_Mains_Phases, Ok_Voltage_Min, Ok_Voltage_Max, Ok_Mains_Frequency);
}
