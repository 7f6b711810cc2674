/*
 * Holds three environment checks (altitude, ambient temperature, coolant temperature) and combines
 * them into SumState. It serializes them under their property names. When deserializing, it goes
 * through every entry and keeps only the names it knows. This lets it share one SerializationInfo
 * with the entries of the objects that contain it. Equality and hashing use all three results.
 */
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.Common.Validation;

/// <summary>
///     Represents evaluation of the converter environment.
/// </summary>
[Serializable]
public class DimensioningStatusEnvironment : EqualityComparerBase<DimensioningStatusEnvironment>, ISerializable, ICloneable<DimensioningStatusEnvironment>
{
    public ValidationResult Ok_Altitude { get; }
    public ValidationResult Ok_AmbientTemperature { get; }
    public ValidationResult Ok_CoolantTemperature { get; }

    /// <summary>
    /// Recomputed on every read from the three current results, so it never falls out of step with
    /// them.
    /// </summary>
    public ValidationResult SumState => SumStateCalculator.GetSumState([Ok_Altitude, Ok_AmbientTemperature, Ok_CoolantTemperature]);


    public DimensioningStatusEnvironment()
    {
        Ok_Altitude = ValidationResult.Ok;
        Ok_AmbientTemperature = ValidationResult.Ok;
        Ok_CoolantTemperature = ValidationResult.Ok;
    }

    public DimensioningStatusEnvironment(
        ValidationResult okAltitude,
        ValidationResult okAmbientTemperature,
        ValidationResult okCoolantTemperature)
    {
        Ok_Altitude = okAltitude;
        Ok_AmbientTemperature = okAmbientTemperature;
        Ok_CoolantTemperature = okCoolantTemperature;
    }

    /// <summary>
    /// Enumerates every entry instead of asking for each name directly, because the shared info
    /// also holds other objects' entries. If a name is missing, that property stays at its type
    /// default rather than the Ok value set by the parameterless constructor.
    /// </summary>
    public DimensioningStatusEnvironment(SerializationInfo info, StreamingContext context)
    {
        SerializationInfoEnumerator serializationInfoEnumerator = info.GetEnumerator();
        while (serializationInfoEnumerator.MoveNext())
        {
            SerializationEntry serializationEntry = serializationInfoEnumerator.Current;
            switch (serializationEntry.Name)
            {
                case nameof(Ok_Altitude):
                    // The value is looked up again by name rather than taken from the entry, and
                    // it is cast back to ValidationResult.
                    Ok_Altitude = (ValidationResult)info.GetValue(nameof(Ok_Altitude), typeof(ValidationResult));
                    break;

                case nameof(Ok_AmbientTemperature):
                    Ok_AmbientTemperature =
                        (ValidationResult)info.GetValue(nameof(Ok_AmbientTemperature), typeof(ValidationResult));
                    break;

                case nameof(Ok_CoolantTemperature):
                    Ok_CoolantTemperature =
                        (ValidationResult)info.GetValue(nameof(Ok_CoolantTemperature), typeof(ValidationResult));
                    break;
            }
        }
    }

    /// <summary>
    /// Writes under the declared type typeof(ValidationResult); the deserializing constructor uses
    /// the same type when reading.
    /// </summary>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
            throw new ArgumentNullException(nameof(info), "serialization info is null");

        info.AddValue(nameof(Ok_Altitude), Ok_Altitude, typeof(ValidationResult));
        info.AddValue(nameof(Ok_AmbientTemperature), Ok_AmbientTemperature, typeof(ValidationResult));
        info.AddValue(nameof(Ok_CoolantTemperature), Ok_CoolantTemperature, typeof(ValidationResult));
    }

    /// <summary>
    /// Two instances are equal only when all three results match, so the same fields must be added
    /// here, in GetHashCode and in Clone whenever a result is added.
    /// </summary>
    public override bool Equals(object? obj)
    {
        // If parameter is null return false.
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        if (obj is not DimensioningStatusEnvironment other)
            return false;

        // Return true if the fields match:
        if (Ok_Altitude != other.Ok_Altitude)
            return false;
        if (Ok_AmbientTemperature != other.Ok_AmbientTemperature)
            return false;
        if (Ok_CoolantTemperature != other.Ok_CoolantTemperature)
            return false;

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Ok_Altitude, Ok_AmbientTemperature, Ok_CoolantTemperature);
    }

    /// <summary>
    /// Passes the results in constructor order (altitude, ambient, coolant), which matches the
    /// order of the properties.
    /// </summary>
    public DimensioningStatusEnvironment Clone()
    {
        return new DimensioningStatusEnvironment(Ok_Altitude, Ok_AmbientTemperature, Ok_CoolantTemperature);
    }
}
