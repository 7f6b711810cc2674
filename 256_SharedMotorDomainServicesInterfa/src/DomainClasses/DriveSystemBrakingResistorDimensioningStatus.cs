using System;
using System.Runtime.Serialization;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainServices.Interfaces.DomainClasses;

/// <summary>
/// Status for drive system braking resistor dimensioning calculations.
/// </summary>
[Serializable]
public class DriveSystemBrakingResistorDimensioningStatus : EqualityComparerBase<DriveSystemBrakingResistorDimensioningStatus>, ISerializable, ICloneable<DriveSystemBrakingResistorDimensioningStatus>
{
    /// <summary>
    /// Validation result for mean braking power.
    /// </summary>
    public ValidationResult Ok_MeanBrakingPower { get; }

    /// <summary>
    /// Validation result for maximum braking power.
    /// </summary>
    public ValidationResult Ok_MaxBrakingPower { get; }

    /// <summary>
    /// Validation result for utilization.
    /// </summary>
    public ValidationResult Ok_Utilization { get; }

    /// <summary>
    /// Validation result for energy dissipation.
    /// </summary>
    public ValidationResult Ok_EnergyDissipation { get; }

    /// <summary>
    /// Indicates whether braking resistor suitability was assessed.
    /// </summary>
    public bool BrakingResistorSuitabilityPerformed { get; }

    /// <summary>
    /// Indicates whether braking resistor catalog data exists.
    /// </summary>
    public bool HasBrakingResistorCatalogData { get; }

    /// <summary>
    /// Validation result for braking resistor - overall braking resistor ok/not ok state (Power, Mean power, Utilization).
    /// </summary>
    public ValidationResult Ok_BrakingResistor =>
        SumStateCalculator.GetSumState(
        [
            Ok_MeanBrakingPower,
            Ok_MaxBrakingPower,
            Ok_Utilization
        ]);

    /// <summary>
    /// Validation result for overall sum state (BrakingResistor, EnergyDissipation).
    /// </summary>
    public ValidationResult SumState =>
        SumStateCalculator.GetSumState(
        [
            Ok_MeanBrakingPower,
            Ok_MaxBrakingPower,
            Ok_Utilization,
            Ok_EnergyDissipation
        ]);

    /// <summary>
    /// Default constructor.
    /// </summary>
    public DriveSystemBrakingResistorDimensioningStatus()
    {
        // Every result starts as Ok, although no check has run yet.
        // BrakingResistorSuitabilityPerformed stays false, and that flag, not the results, records
        // whether the check ran.
        Ok_MeanBrakingPower = ValidationResult.Ok;
        Ok_MaxBrakingPower = ValidationResult.Ok;
        Ok_Utilization = ValidationResult.Ok;
        Ok_EnergyDissipation = ValidationResult.Ok;
        BrakingResistorSuitabilityPerformed = false;
        HasBrakingResistorCatalogData = false;
    }

    /// <summary>
    /// Constructor that sets validation result for all properties.
    /// </summary>
    public DriveSystemBrakingResistorDimensioningStatus(ValidationResult validationResult, bool brakingResistorSuitabilityPerformed, bool hasBrakingResistorCatalogData)
    {
        // One result is applied to all four checks. As a result, Ok_BrakingResistor and SumState
        // combine identical inputs.
        Ok_MeanBrakingPower = validationResult;
        Ok_MaxBrakingPower = validationResult;
        Ok_Utilization = validationResult;
        Ok_EnergyDissipation = validationResult;
        BrakingResistorSuitabilityPerformed = brakingResistorSuitabilityPerformed;
        HasBrakingResistorCatalogData = hasBrakingResistorCatalogData;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public DriveSystemBrakingResistorDimensioningStatus(ValidationResult okMeanBrakingPower, ValidationResult okMaxBrakingPower, ValidationResult okUtilization, ValidationResult okEnergyDissipation, bool brakingResistorSuitabilityPerformed, bool hasBrakingResistorCatalogData)
    {
        Ok_MeanBrakingPower = okMeanBrakingPower;
        Ok_MaxBrakingPower = okMaxBrakingPower;
        Ok_Utilization = okUtilization;
        Ok_EnergyDissipation = okEnergyDissipation;
        BrakingResistorSuitabilityPerformed = brakingResistorSuitabilityPerformed;
        HasBrakingResistorCatalogData = hasBrakingResistorCatalogData;
    }

    /// <summary>
    /// Create a clone of the instance.
    /// </summary>
    public DriveSystemBrakingResistorDimensioningStatus Clone()
    {
        // Copies all six stored values through the full constructor. Ok_BrakingResistor and
        // SumState are recomputed from them, so they need no copying. A new property must also be
        // added here and in Equals, GetHashCode and both serialization members.
        return new DriveSystemBrakingResistorDimensioningStatus(Ok_MeanBrakingPower, Ok_MaxBrakingPower, Ok_Utilization, Ok_EnergyDissipation, BrakingResistorSuitabilityPerformed, HasBrakingResistorCatalogData);
    }

    /// <summary>
    /// Checks if the provided <see cref="DriveSystemBrakingResistorDimensioningStatus" /> is equal to the current instance.
    /// </summary>
    /// <param name="other">The <see cref="DriveSystemBrakingResistorDimensioningStatus" /> to compare with.</param>
    /// <returns><c>true</c> if the instances are considered equal, otherwise <c>false</c>.</returns>
    protected bool Equals(DriveSystemBrakingResistorDimensioningStatus other)
    {
        // The other instance is dereferenced without a null check. Equals(object) rejects null
        // before calling this.
        return
        BrakingResistorSuitabilityPerformed.Equals(other.BrakingResistorSuitabilityPerformed) &&
        Ok_MeanBrakingPower == other.Ok_MeanBrakingPower &&
        Ok_MaxBrakingPower == other.Ok_MaxBrakingPower &&
        Ok_Utilization == other.Ok_Utilization &&
        Ok_EnergyDissipation == other.Ok_EnergyDissipation &&
        HasBrakingResistorCatalogData.Equals(other.HasBrakingResistorCatalogData);
    }

    /// <summary>
    /// Checks if the provided object is equal to the current instance.
    /// </summary>
    /// <param name="obj">The object to compare with.</param>
    /// <returns><c>true</c> if the objects are considered equal, otherwise <c>false</c>.</returns>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Exact type comparison means an instance of a derived type never equals a base instance,
        // even with identical values.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((DriveSystemBrakingResistorDimensioningStatus)obj);
    }

    /// <summary>
    /// Hash method.
    /// </summary>
    public override int GetHashCode()
    {
        // This combines the same six values that Equals compares, so equal instances always hash
        // equally. Keep both in step when a property is added or removed.
        return (((((BrakingResistorSuitabilityPerformed.GetHashCode() * 397) ^ (int)Ok_MeanBrakingPower) * 397 ^ (int)Ok_MaxBrakingPower) * 397 ^ (int)Ok_Utilization) * 397 ^ (int)Ok_EnergyDissipation) * 397 ^ HasBrakingResistorCatalogData.GetHashCode();
    }

    /// <summary>
    /// Method for serialization.
    /// </summary>
    /// <param name="info">Info.</param>
    /// <param name="context">Context.</param>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="info"/> is null.</exception>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Serialization cannot proceed without a target, so a null info is rejected with a named
        // argument.
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info), "serialization info is null");
        }

        // These names must match the case labels in the deserialization constructor, or the value
        // is silently dropped on reading.
        info.AddValue("BrakingResistorSuitabilityPerformed", BrakingResistorSuitabilityPerformed, BrakingResistorSuitabilityPerformed.GetType());
        info.AddValue("Ok_MeanBrakingPower", Ok_MeanBrakingPower, Ok_MeanBrakingPower.GetType());
        info.AddValue("Ok_MaxBrakingPower", Ok_MaxBrakingPower, Ok_MaxBrakingPower.GetType());
        info.AddValue("Ok_Utilization", Ok_Utilization, Ok_Utilization.GetType());
        info.AddValue("Ok_EnergyDissipation", Ok_EnergyDissipation, Ok_EnergyDissipation.GetType());
        info.AddValue("HasBrakingResistorCatalogData", HasBrakingResistorCatalogData, HasBrakingResistorCatalogData.GetType());
    }

    /// <summary>
    /// Method for deserialization.
    /// </summary>
    /// <param name="info">Info.</param>
    /// <param name="context">Context.</param>
    public DriveSystemBrakingResistorDimensioningStatus(SerializationInfo info, StreamingContext context)
    {
        // Entries are matched by name, so their order does not matter and unknown names are
        // ignored. A property whose name is absent keeps its type's default value, not the Ok set
        // by the parameterless constructor.
        var serializationInfoEnumerator = info.GetEnumerator();
        while (serializationInfoEnumerator.MoveNext())
        {
            var item = serializationInfoEnumerator.Current;
            switch (item.Name)
            {
                case "BrakingResistorSuitabilityPerformed":
                    // GetType() on the not-yet-assigned property still gives the declared value
                    // type, so it serves as the requested type here.
                    BrakingResistorSuitabilityPerformed = (bool)info.GetValue("BrakingResistorSuitabilityPerformed", BrakingResistorSuitabilityPerformed.GetType());
                    break;
                case "Ok_MeanBrakingPower":
                    Ok_MeanBrakingPower = (ValidationResult)info.GetValue("Ok_MeanBrakingPower", Ok_MeanBrakingPower.GetType());
                    break;
                case "Ok_MaxBrakingPower":
                    Ok_MaxBrakingPower = (ValidationResult)info.GetValue("Ok_MaxBrakingPower", Ok_MaxBrakingPower.GetType());
                    break;
                case "Ok_Utilization":
                    Ok_Utilization = (ValidationResult)info.GetValue("Ok_Utilization", Ok_Utilization.GetType());
                    break;
                case "Ok_EnergyDissipation":
                    Ok_EnergyDissipation = (ValidationResult)info.GetValue("Ok_EnergyDissipation", Ok_EnergyDissipation.GetType());
                    break;
                case "HasBrakingResistorCatalogData":
                    HasBrakingResistorCatalogData = (bool)info.GetValue("HasBrakingResistorCatalogData", typeof(bool));
                    break;
            }
        }
    }
}
