/*
 * Bundles four ValidationResult outcomes for a braking resistor check: maximum braking power, mean
 * braking power, utilization and missing resistor. Equality compares all four and hashing combines
 * the same four. Clone builds a new instance from them through the four-argument constructor. For
 * serialization, GetObjectData stores each value under a string key equal to its property name,
 * and the serialization constructor looks those keys up via nameof, so the two lists must stay in
 * step.
 */
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DCLink.DomainModel.BrakingResistor;

[Serializable]
public sealed class BrakingResistorValidationResult : IEquatable<BrakingResistorValidationResult>, ICloneable<BrakingResistorValidationResult>, ISerializable
{
    #region constructors

    /// <summary>
    /// Leaves all four results at the default value of ValidationResult.
    /// </summary>
    public BrakingResistorValidationResult() { }

    public BrakingResistorValidationResult(
        ValidationResult maximumBrakingPowerResult,
        ValidationResult meanBrakingPowerResult,
        ValidationResult utilizationResult,
        ValidationResult missingBrakingResistorResult)
    {
        MaximumBrakingPowerResult = maximumBrakingPowerResult;
        MeanBrakingPowerResult = meanBrakingPowerResult;
        UtilizationResult = utilizationResult;
        MissingBrakingResistorResult = missingBrakingResistorResult;
    }

    #region Serialization & Clone

    /// <summary>
    /// Any value that reads back as null falls back to ValidationResult.Ok rather than the enum
    /// default.
    /// </summary>
    public BrakingResistorValidationResult(SerializationInfo info, StreamingContext context)
    {
        MaximumBrakingPowerResult = (ValidationResult?)info.GetValue(nameof(MaximumBrakingPowerResult), typeof(ValidationResult)) ?? ValidationResult.Ok;
        MeanBrakingPowerResult = (ValidationResult?)info.GetValue(nameof(MeanBrakingPowerResult), typeof(ValidationResult)) ?? ValidationResult.Ok;
        UtilizationResult = (ValidationResult?)info.GetValue(nameof(UtilizationResult), typeof(ValidationResult)) ?? ValidationResult.Ok;
        MissingBrakingResistorResult = (ValidationResult?)info.GetValue(nameof(MissingBrakingResistorResult), typeof(ValidationResult)) ?? ValidationResult.Ok;
    }

    public BrakingResistorValidationResult Clone()
    {
        return new BrakingResistorValidationResult(
            MaximumBrakingPowerResult, 
            MeanBrakingPowerResult, 
            UtilizationResult, 
            MissingBrakingResistorResult);
    }
    #endregion

    #endregion

    #region properties
    public ValidationResult MaximumBrakingPowerResult { get; set; }

    public ValidationResult MeanBrakingPowerResult { get; set; }

    public ValidationResult UtilizationResult { get; set; }

    public ValidationResult MissingBrakingResistorResult { get; set; }
    #endregion

    /// <summary>
    /// A null argument yields false; otherwise every one of the four results must be equal.
    /// </summary>
    public bool Equals(BrakingResistorValidationResult other)
    {
        return
            other != null &&
            MaximumBrakingPowerResult == other.MaximumBrakingPowerResult &&
            MeanBrakingPowerResult == other.MeanBrakingPowerResult &&
            UtilizationResult == other.UtilizationResult &&
            MissingBrakingResistorResult == other.MissingBrakingResistorResult;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        // The same reference short-circuits to true before the field comparison runs.
        if (ReferenceEquals(this, obj)) return true;
        return obj is BrakingResistorValidationResult result
               && Equals(result);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(MaximumBrakingPowerResult, MeanBrakingPowerResult, UtilizationResult, MissingBrakingResistorResult);
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        // These literals must equal the property names because the constructor looks values up
        // with nameof. For example, renaming UtilizationResult without changing its key here would
        // leave deserialization unable to find that value.
        info.AddValue("MaximumBrakingPowerResult", MaximumBrakingPowerResult);
        info.AddValue("MeanBrakingPowerResult", MeanBrakingPowerResult);
        info.AddValue("UtilizationResult", UtilizationResult);
        info.AddValue("MissingBrakingResistorResult", MissingBrakingResistorResult);
    }
}
