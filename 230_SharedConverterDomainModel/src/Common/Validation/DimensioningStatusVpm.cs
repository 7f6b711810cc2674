/*
 * Holds two checks on whether the connected motor allows vector control and folds them into a sum
 * state. Values are set once: Irrelevant by default, given explicitly, or restored from serialized
 * data. Clone copies both results into a new instance.
 */
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.Common.Validation;

[Serializable]
public class DimensioningStatusVpm : EqualityComparerBase<DimensioningStatusVpm>, ISerializable, ICloneable<DimensioningStatusVpm>
{
    /// <summary>
    /// Information about the motor connected permitting the vector control (is 'Ok' if V/f is selected)
    /// </summary>
    public ValidationResult Ok_MotorAllowsVpm { get; }

    /// <summary>
    /// Motor has maximum speed less than or equal to 1500 rpm (is 'Ok' if V/f is selected)
    /// </summary>
    public ValidationResult Ok_MaxMotorSpeed { get; }

    /// <summary>
    /// Recomputed from both results on each read. SumStateCalculator decides how they combine.
    /// </summary>
    public ValidationResult SumState => SumStateCalculator.GetSumState(Ok_MotorAllowsVpm, Ok_MaxMotorSpeed);

    public DimensioningStatusVpm()
    {
        Ok_MotorAllowsVpm = ValidationResult.Irrelevant;
        Ok_MaxMotorSpeed = ValidationResult.Irrelevant;
    }

    public DimensioningStatusVpm(ValidationResult okMotorAllowsVpm, ValidationResult okMaxMotorSpeed)
    {
        Ok_MotorAllowsVpm = okMotorAllowsVpm;
        Ok_MaxMotorSpeed = okMaxMotorSpeed;
    }

    /// <summary>
    /// Assigns only the entries present in the stored data, so unknown names are ignored. A missing
    /// name leaves its property at its default value rather than Irrelevant, since this constructor
    /// does not chain to the parameterless one.
    /// </summary>
    public DimensioningStatusVpm(SerializationInfo info, StreamingContext context)
    {
        var enumerator = info.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var entry = enumerator.Current;
            switch (entry.Name)
            {
                case "Ok_MotorAllowsVpm":
                    Ok_MotorAllowsVpm = (ValidationResult)info.GetValue("Ok_MotorAllowsVpm", Ok_MotorAllowsVpm.GetType());
                    break;

                case "Ok_MaxMotorSpeed":
                    Ok_MaxMotorSpeed = (ValidationResult)info.GetValue("Ok_MaxMotorSpeed", Ok_MaxMotorSpeed.GetType());
                    break;
            }
        }
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Keys written here must match the case labels in the serialization constructor, or the
        // values are dropped when reading.
        if (info == null)
            throw new ArgumentNullException(nameof(info), "serialization info is null");

        info.AddValue("Ok_MotorAllowsVpm", Ok_MotorAllowsVpm, Ok_MotorAllowsVpm.GetType());
        info.AddValue("Ok_MaxMotorSpeed", Ok_MaxMotorSpeed, Ok_MaxMotorSpeed.GetType());
    }

    /// <summary>
    /// Two instances are equal when both results match, and SumState follows from them. GetHashCode
    /// combines the same two values.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj is not DimensioningStatusVpm statusVpm)
            return false;
        if (Ok_MotorAllowsVpm != statusVpm.Ok_MotorAllowsVpm)
            return false;
        if (Ok_MaxMotorSpeed != statusVpm.Ok_MaxMotorSpeed)
            return false;
        return true;
    }

    public override int GetHashCode() => HashCode.Combine(Ok_MotorAllowsVpm, Ok_MaxMotorSpeed);

    public DimensioningStatusVpm Clone()
    {
        return new DimensioningStatusVpm(Ok_MotorAllowsVpm, Ok_MaxMotorSpeed);
    }
}
