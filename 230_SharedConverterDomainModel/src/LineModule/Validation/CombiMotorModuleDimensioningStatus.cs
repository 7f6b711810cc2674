/*
 * Holds the dimensioning outcome for a combined motor module: an inner dimensioning status, three
 * validation results and derating factors, all fixed at construction. Instances compare by value
 * over all five members, and the first four combine into one summary result.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;

namespace Shared.Converter.DomainModel.LineModule.Validation;

public class CombiMotorModuleDimensioningStatus(
    DimensioningStatus motorModuleDimensioningStatus,
    ValidationResult motorConverterCombination,
    ValidationResult ratedCurrent,
    ValidationResult typeOfConstruction,
    DeratingFactors deratingFactors)
    : EqualityComparerBase<CombiMotorModuleDimensioningStatus>, ICloneable<CombiMotorModuleDimensioningStatus>
{
    public DimensioningStatus MotorModuleDimensioningStatus { get; } = motorModuleDimensioningStatus;

    public ValidationResult MotorConverterCombination { get; } = motorConverterCombination;

    public ValidationResult RatedCurrent { get; } = ratedCurrent;

    public ValidationResult TypeOfConstruction { get; } = typeOfConstruction;

    public DeratingFactors DeratingFactors { get; } = deratingFactors;

    /// <summary>
    /// The three validation results are passed through unchanged, while the status and derating
    /// factors go through CloneSafe.
    /// </summary>
    public CombiMotorModuleDimensioningStatus Clone()
    {
        return new CombiMotorModuleDimensioningStatus(
            MotorModuleDimensioningStatus.CloneSafe(),
            MotorConverterCombination,
            RatedCurrent,
            TypeOfConstruction,
            DeratingFactors.CloneSafe());
    }

    /// <summary>
    /// Checks null, then identity, then type before comparing members; the status and derating
    /// factors use ObjectsEqual, and the validation results use ==.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not CombiMotorModuleDimensioningStatus other)
        {
            return false;
        }

        return MotorModuleDimensioningStatus.ObjectsEqual(other.MotorModuleDimensioningStatus)
               && MotorConverterCombination == other.MotorConverterCombination
               && RatedCurrent == other.RatedCurrent
               && TypeOfConstruction == other.TypeOfConstruction
                && DeratingFactors.ObjectsEqual(other.DeratingFactors);
    }

    /// <summary>
    /// Combines the same five members that Equals compares.
    /// </summary>
    public override int GetHashCode() =>
        HashCode.Combine(
            MotorModuleDimensioningStatus,
            MotorConverterCombination,
            RatedCurrent,
            TypeOfConstruction,
            DeratingFactors);

    /// <summary>
    /// Derating factors play no part in the summary. A null motor module status counts as Ok, so
    /// with no status, only the three validation results can change the outcome.
    /// </summary>
    public ValidationResult SumState => SumStateCalculator.GetSumState(new[]
    {
        MotorModuleDimensioningStatus?.Ok_Applicability ?? ValidationResult.Ok,
        MotorConverterCombination,
        RatedCurrent,
        TypeOfConstruction
    });
}
