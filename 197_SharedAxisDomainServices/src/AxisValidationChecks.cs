/*
 * Decides whether a motor and a frequency converter may be combined. It either asks the
 * system-constraint database adapter or matches candidate data against a supplied list of
 * combination rows. The adapter passed to the primary constructor is the only state; without it
 * the database-backed checks return false or ValidationResult.Error and run no query. The
 * in-memory CheckCombination overload applies five private field checks to each row and stops at
 * the first row that passes all of them, so one row is enough for approval.
 */
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Helpers;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.Significance;

namespace Shared.Axis.DomainServices;

public class AxisValidationChecks(IDBAdapterForSysConstr? dBAdapterForSysConstr = null)
    : EqualityComparerBase<AxisValidationChecks>, ICheckMotorConverterCombination, ICloneable<ICheckMotorConverterCombination>
{
    public IDBAdapterForSysConstr? DBAdapterForSysConstr { get; } = dBAdapterForSysConstr;

    /// <summary>
    /// Returns true when the adapter yields at least one constraint row for the motor series and
    /// converter series pair. It returns false when no row comes back or no adapter is set.
    /// </summary>
    public bool CheckCombination(int seriesIdMotor, int seriesIdFC)
    {
        if (this.DBAdapterForSysConstr == null)
            return false;
        IEnumerable<MotorFreqConvCombinationData> constraintsForRotaryMotorFrequencyConverterCombination = this.DBAdapterForSysConstr.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(seriesIdMotor, seriesIdFC);
        return constraintsForRotaryMotorFrequencyConverterCombination.Any();
    }

    public ValidationResult CheckMotorFcConstraints(
      string motorOrderNumber,
      IOrderNumbersForOptionCombinationValidation converterOrderNumbers)
    {
        // A missing converter order list or database adapter is reported as a database error
        // result rather than thrown.
        if (converterOrderNumbers == null || this.DBAdapterForSysConstr == null)
            return ValidationResult.Error;
        // The motor order number is split into its base number and short options. These go to the
        // adapter with the materialised converter order numbers, and
        // MotorFreqConvCombinationConstraints judges the resulting configuration combinations.
        var (orderNumber, shortOptions, extensionTexts) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(motorOrderNumber);
        List<string> orderNumbers = converterOrderNumbers.OrderNumbers.ToList();
        return MotorFreqConvCombinationConstraints.CheckMotorFreqConvCombinationConstraints(this.DBAdapterForSysConstr.GetMotorFreqConvConfigurationCombinations(orderNumber, shortOptions, orderNumbers));
    }

    /// <summary>
    /// Each combination row acts as a pattern: the series ids must match exactly, while power,
    /// shaft height and frame size only have to match when the row sets them, otherwise they are
    /// wildcards. Example: a row with motor series 3, converter series 7 and shaft height 100
    /// accepts series 3 and 7 with any powers and frame size, but rejects shaft height 90 or a
    /// missing one.
    /// </summary>
    public bool CheckCombination(
      int seriesIdMotor,
      SZDouble? motorRatedPower,
      SZDouble? rotaryMotorShaftHeight,
      int seriesIdFrequencyConverter,
      SZDouble? frequencyConverterRatedPower,
      string? frequencyConverterFrameSize,
      IReadOnlyList<MotorFreqConvCombinationData> combinations)
    {
        // A null or empty list has no row to match, so the combination is rejected.
        if (combinations == null || combinations.Count == 0)
            return false;
        bool matchFound = false;
        foreach (var combination in combinations)
        {
            if (MotorAndConverterSeriesArePartOfCombinationData(seriesIdMotor, seriesIdFrequencyConverter, combination) && MotorRatedPowerFitsCombinationData(motorRatedPower, combination) && MotorShaftHeightFitsCombinationData(rotaryMotorShaftHeight, combination) && ConverterFrameSizeFitCombinationData(frequencyConverterFrameSize, combination) && ConverterRatedPowerFitCombinationData(frequencyConverterRatedPower, combination))
            {
                matchFound = true;
                break;
            }
        }
        return matchFound;
    }

    /// <summary>
    /// A rated power set in the row needs a candidate equal to it by SZDouble.Equals, and a missing
    /// candidate fails. An unset row value accepts anything.
    /// </summary>
    private bool ConverterRatedPowerFitCombinationData(
      SZDouble? frequencyConverterRatedPower,
      MotorFreqConvCombinationData combination)
    {
        if (combination.FreqConvRatedPower.HasValue)
        {
            if (frequencyConverterRatedPower.HasValue)
            {
                SZDouble ratedPower = frequencyConverterRatedPower.Value;
                if (!ratedPower.Equals(combination.FreqConvRatedPower.Value))
                    return false;
            }
            else
                return false;
        }
        return true;
    }

    private bool ConverterFrameSizeFitCombinationData(
      string? frequencyConverterFrameSize,
      MotorFreqConvCombinationData combination)
    {
        // Frame sizes are compared as exact, case-sensitive strings, and null and empty both count
        // as unset.
        if (!string.IsNullOrEmpty(combination.FreqConvFrameSize) && (string.IsNullOrEmpty(frequencyConverterFrameSize) || !(frequencyConverterFrameSize == combination.FreqConvFrameSize)))
            return false;
        return true;
    }

    private bool MotorShaftHeightFitsCombinationData(
      SZDouble? rotaryMotorShaftHeight,
      MotorFreqConvCombinationData combination)
    {
        if (combination.MotorShaftHeight.HasValue && (!rotaryMotorShaftHeight.HasValue || !rotaryMotorShaftHeight.Value.Equals(combination.MotorShaftHeight.Value)))
            return false;
        return true;
    }

    private bool MotorRatedPowerFitsCombinationData(
      SZDouble? motorRatedPower,
      MotorFreqConvCombinationData combination)
    {
        if (combination.MotorRatedPower.HasValue && (!motorRatedPower.HasValue || !motorRatedPower.Value.Equals(combination.MotorRatedPower.Value)))
            return false;
        return true;
    }

    private bool MotorAndConverterSeriesArePartOfCombinationData(
      int seriesIdMotor,
      int seriesIdFrequencyConverter,
      MotorFreqConvCombinationData combination)
    {
        // Series ids are never treated as wildcards.
        if (seriesIdMotor != combination.MotorSeriesId || seriesIdFrequencyConverter != combination.FreqConvSeriesId)
            return false;
        return true;
    }

    public override bool Equals(object? obj) => true;

    public override int GetHashCode() => 1;

    /// <summary>
    /// The clone receives the same adapter reference, so the original and the clone query through
    /// one shared adapter.
    /// </summary>
    ICheckMotorConverterCombination ICloneable<ICheckMotorConverterCombination>.Clone() => (ICheckMotorConverterCombination)new AxisValidationChecks(this.DBAdapterForSysConstr);
}
