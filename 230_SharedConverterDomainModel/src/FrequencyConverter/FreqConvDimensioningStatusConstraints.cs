/*
 * Holds the two constraint validation results, operating mode and motor, which
 * FreqConvDimensioningStatus combines in Ok_Constraints. The type writes both results by name into
 * a shared SerializationInfo and reads them back by name, and it compares, hashes and clones on
 * both values.
 */
using System.Runtime.Serialization;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.FrequencyConverter;

[Serializable]
public class FreqConvDimensioningStatusConstraints : EqualityComparerBase<FreqConvDimensioningStatusConstraints>,
    ISerializable,
    ICloneable<FreqConvDimensioningStatusConstraints>
{
    public ValidationResult Ok_Mode { get; }
    public ValidationResult Ok_Motor { get; }

    public FreqConvDimensioningStatusConstraints()
    {
        Ok_Mode = ValidationResult.Ok;
        Ok_Motor = ValidationResult.Ok;
    }

    public FreqConvDimensioningStatusConstraints(
        ValidationResult okMode,
        ValidationResult okMotor)
    {
        Ok_Mode = okMode;
        Ok_Motor = okMotor;
    }

    /// <summary>
    /// Gives both results the same value; for example new(ValidationResult.Unknown) yields Ok_Mode
    /// and Ok_Motor both Unknown.
    /// </summary>
    public FreqConvDimensioningStatusConstraints(ValidationResult validationResult) :
        this(validationResult, validationResult)
    {
    }

    /// <summary>
    /// Deserialization Constructor
    /// </summary>
    public FreqConvDimensioningStatusConstraints(SerializationInfo info, StreamingContext context)
    {
        // Walks every entry, including those other objects wrote into the same SerializationInfo,
        // and acts only on the two own names. A missing name leaves that result at its type's
        // default value rather than Ok.
        SerializationInfoEnumerator enumerator = info.GetEnumerator();
        while (enumerator.MoveNext())
        {
            SerializationEntry element = enumerator.Current;
            switch (element.Name)
            {
                case nameof(Ok_Mode):
                    // The target type is taken from the property's current value, which is still
                    // the default at this point.
                    Ok_Mode = (ValidationResult)info.GetValue(nameof(Ok_Mode), Ok_Mode.GetType());
                    break;
                case nameof(Ok_Motor):
                    Ok_Motor = (ValidationResult)info.GetValue(nameof(Ok_Motor), Ok_Motor.GetType());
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
        // Keys must stay equal to the names the deserialization constructor switches on.
        info.AddValue(nameof(Ok_Mode), Ok_Mode, Ok_Mode.GetType());
        info.AddValue(nameof(Ok_Motor), Ok_Motor, Ok_Motor.GetType());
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
        if (obj is not FreqConvDimensioningStatusConstraints other)
        {
            return false;
        }

        // value check
        if (Ok_Mode != other.Ok_Mode)
        {
            return false;
        }
        if (Ok_Motor != other.Ok_Motor)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Hashes exactly the two values Equals compares, so equal objects hash equally.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Ok_Mode, Ok_Motor);

    public FreqConvDimensioningStatusConstraints Clone() => new(Ok_Mode, Ok_Motor);
}
