/*
 * Wraps the single energy dissipation validation result in a public readonly field, which
 * FreqConvDimensioningStatus exposes as Ok_EnergyDissipation. The value is serialized under the
 * field name into a shared SerializationInfo, and equality, hashing and cloning all rest on that
 * one value.
 */
using System.Runtime.Serialization;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.FrequencyConverter;

[Serializable]
public class FreqConvDimensioningStatusEnergyDissipation : EqualityComparerBase<FreqConvDimensioningStatusEnergyDissipation>,
    ISerializable,
    ICloneable<FreqConvDimensioningStatusEnergyDissipation>
{
    /// <summary>
    /// Its name is the serialization key, so it must not clash with any other entry written into
    /// the same SerializationInfo.
    /// </summary>
    public readonly ValidationResult Ok_EnergyDissipation;

    public FreqConvDimensioningStatusEnergyDissipation()
    {
        Ok_EnergyDissipation = ValidationResult.Ok;
    }

    /// <summary>
    /// Clone uses this constructor to copy the value.
    /// </summary>
    public FreqConvDimensioningStatusEnergyDissipation(ValidationResult validationResult) =>
        Ok_EnergyDissipation = validationResult;

    public FreqConvDimensioningStatusEnergyDissipation Clone() => new(Ok_EnergyDissipation);

    /// <summary>
    /// Deserialization Constructor
    /// </summary>
    public FreqConvDimensioningStatusEnergyDissipation(SerializationInfo info, StreamingContext context)
    {
        // Only the entry named after the field is read; if no entry has that name, the field keeps
        // its type's default value instead of Ok.
        SerializationInfoEnumerator enumerator = info.GetEnumerator();
        while (enumerator.MoveNext())
        {
            SerializationEntry element = enumerator.Current;
            if (element.Name == nameof(Ok_EnergyDissipation))
            {
                Ok_EnergyDissipation =
                    (ValidationResult)info.GetValue(nameof(Ok_EnergyDissipation), Ok_EnergyDissipation.GetType());
            }
        }
    }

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
        if (obj is not FreqConvDimensioningStatusEnergyDissipation other)
        {
            return false;
        }

        // value check
        if (Ok_EnergyDissipation != other.Ok_EnergyDissipation)
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode() => HashCode.Combine(Ok_EnergyDissipation);

    /// <summary>
    /// Serialization method
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new System.ArgumentNullException(nameof(info), "serialization info is null");
        }
        info.AddValue(nameof(Ok_EnergyDissipation), Ok_EnergyDissipation, Ok_EnergyDissipation.GetType());
    }
}
