/*
 * Picks one motor product out of several candidates for a set of requested short options.
 * Candidates first pass a voltage filter and are then ranked by how many requested short options
 * they carry. The ranked list is walked through a dimensioning-spec check: the first motor that
 * passes or is not checked wins, otherwise the first with a warning, otherwise the best-ranked
 * motor even though it failed. The ranking helper is shared with gearbox data, which is ranked the
 * same way by its short options.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.DomainServices.MotorCalculations
{
    public static class MotorOrderNumberSearchHelper
    {

        /// <summary>
        /// Find the motor fitting the selected short options. If none found null
        /// returned.
        /// </summary>
        /// <param name="motorProducts">gives list of all motors matching the line in Sizer (e.g. Torque and SpeedMax)</param>
        /// <param name="inputShortOptions">CAD1,A213</param>
        /// <param name="motorDimensioningSpecifications">Validation specs defined by user (defines upper and lower limits)</param>
        /// <param name="motorVoltages">Validation of op-voltage data limits (after voltage selection)</param>
        /// <param name="motorDimSpecChecks">Validation logic harmonization for temperature validation and validation of speed/power/torque boundary conditions</param>
        /// <param name="axisDataForMotors">Temperature validation: ambient temp input from single/multi axis</param>
        /// <exception cref="ArgumentNullException">If the <paramref name="motorDimSpecChecks"/> is <c>null</c>.</exception>
        public static MotorProductData? FindMotorProduct2Use(
          List<MotorProductData> motorProducts,
          IList<string> inputShortOptions,
          MotorDimensioningSpecifications motorDimensioningSpecifications,
          IReadOnlyList<MotorVoltageData> motorVoltages,
          IMotorDimSpecChecks motorDimSpecChecks,
          IAxisDataForMotors axisDataForMotors)
        {
            // The checker is required even when the early returns below would not use it, so a
            // null checker always throws.
            ArgumentNullException.ThrowIfNull(motorDimSpecChecks);
            if (!motorProducts.Any())
            {
                return null;
            }

            // A single candidate is returned without being run through the voltage filter or the
            // dimensioning-spec check.
            if (motorProducts.Count == 1)
            {
                return motorProducts[0];
            }

            // The voltage filter never returns an empty list for a non-empty input, and the
            // ranking returns indices into that filtered list, so every index read below is valid.
            List<MotorProductData> motorsAfterVoltageCheck = GetMotorsAfterVoltageCheck(motorProducts, motorVoltages);
            List<int> motorProductsSortedByMatchingShortOptions = GetListOfIndexSortedByHighestMatchOfShortOptions(motorsAfterVoltageCheck, inputShortOptions.ToList());
            MotorProductData? warningMotor = null;
            for (int i = 0; i < motorProductsSortedByMatchingShortOptions.Count; i++)
            {
                var currentMotor = motorsAfterVoltageCheck[motorProductsSortedByMatchingShortOptions[i]];
                // A null check result is treated as not checked (Irrelevant), which accepts the motor.
                var dimStatus = motorDimSpecChecks.CheckMotorAgainstDimSpecs(currentMotor, null, motorDimensioningSpecifications, axisDataForMotors) ?? new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Irrelevant);
                // Candidates are visited best match first, so an Ok or Irrelevant motor with more
                // matching short options beats one with fewer. A Warning motor is only remembered,
                // and only the first one met is kept.
                if (dimStatus.SumState == ValidationResult.Ok || (dimStatus.SumState == ValidationResult.Irrelevant))
                {
                    return currentMotor;
                }
                else if ((warningMotor == null) && (dimStatus.SumState == ValidationResult.Warning))
                {
                    warningMotor = currentMotor;
                }
            }
            if (warningMotor is not null)
                return warningMotor;

            // When no motor passed or warned, the best-ranked motor is returned regardless of its
            // error state, so a non-null result does not mean a passing motor. Index 0 exists
            // because the filtered list is non-empty.
            var errorIndex = motorProductsSortedByMatchingShortOptions[0];
            return motorsAfterVoltageCheck[errorIndex];
        }

        /// <summary>
        /// Keeps the motors whose series has voltage data and whose voltage limits satisfy it; the
        /// input order is preserved.
        /// </summary>
        internal static List<MotorProductData> GetMotorsAfterVoltageCheck(List<MotorProductData> motorProducts, IReadOnlyList<MotorVoltageData> motorVoltages)
        {
            List<MotorProductData> result = new List<MotorProductData>();
            foreach (MotorProductData motor in motorProducts)
            {
                if (!motor.IsOperationalDataAvailable)
                {
                    continue;
                }

                // Voltage data is looked up by series id. With several entries for one series only
                // the first is used, and motors of a series without voltage data are dropped.
                MotorVoltageData? mVD = motorVoltages.FirstOrDefault(v => v.MotorSeriesId == motor.BasicData.SeriesId);
                if (mVD == null)
                {
                    continue;
                }

                // A motor tied to a frequency converter series is dropped when that series differs
                // from the assumed or selected one; a motor with no such series id passes this
                // step.
                if (motor.OperationalData.FreqConvSeriesId != null && motor.OperationalData.FreqConvSeriesId != mVD.AssumedOrSelectedFreqConvSeriesInfo.SeriesId)
                {
                    continue;
                }

                var errors = MotorValidationChecks.CheckMotorOrDriveSystemVoltageRequirements(mVD, motor.OperationalData.MinVoltage, motor.OperationalData.MaxVoltage, motor.OperationalData.MaxDcLinkVoltage);

                // Only motors whose voltage check is Ok or not checked (Irrelevant) are kept.
                if (ValidationResult.Ok == errors.SumState || ValidationResult.Irrelevant == errors.SumState)
                {
                    result.Add(motor);
                }
            }

            // If every motor was dropped, the whole input list is returned instead, including
            // motors without operational data, so the caller always has candidates to rank.
            if (result.Count == 0)
            {
                result.AddRange(motorProducts);
            }
            return result;
        }

        /// <summary>
        /// Ranks motors by the short options of their merged order number; the returned indices
        /// refer to positions in motorProductsData.
        /// </summary>
        internal static List<int> GetListOfIndexSortedByHighestMatchOfShortOptions(IReadOnlyList<MotorProductData> motorProductsData, IReadOnlyList<string> inputShortOptions)
        {
            return GetListOfIndexSortedByHighestMatchOfShortOptions(motorProductsData.Select(x => x.OrderNumberAndShortOptionsMerged.ShortOptions).ToList(), inputShortOptions);
        }

        internal static List<int> GetListOfIndexSortedByHighestMatchOfShortOptions(IReadOnlyList<GearBoxProductData> gearboxProductData, IReadOnlyList<string> inputShortOptions)
        {
            return GetListOfIndexSortedByHighestMatchOfShortOptions(gearboxProductData.Select(x => x.GeneralData.ShortOptions).ToList(), inputShortOptions);
        }

        internal static List<int> GetListOfIndexSortedByHighestMatchOfShortOptions(IReadOnlyList<string> productShortOptions, IReadOnlyList<string> inputShortOptions)
        {
            // With no requested options nothing can be scored, so the original order is returned
            // unchanged.
            if (!inputShortOptions.Any())
            {
                return Enumerable.Range(0, productShortOptions.Count).ToList();
            }

            int motorCount = productShortOptions.Count;
            var matches = new Dictionary<int, (int matches, int splittedOptions)>();
            for (int i = 0; i < motorCount; i++)
            {
                int matchesCount = 0;
                // Each split option that also appears in the requested list adds one, once for
                // each time it occurs in the product's options.
                var splittedOptions = OrderNumberOperations.SplitShortOptions(productShortOptions[i]);
                foreach (var option in splittedOptions)
                {
                    if (inputShortOptions.Contains(option))
                    {
                        matchesCount += 1;
                    }
                }
                matches.Add(i, (matchesCount, splittedOptions.Count));
            }

            // Sorts by most matches, then by fewest options in total so products with fewer
            // unrequested extras win ties, then by index for a fixed order. Example: with A and B
            // requested, products split to [A,C,D], [A] and [A,B,C] score (1,3), (1,1) and (2,3),
            // giving indices 2, 1, 0.
            var highestScore = matches.OrderByDescending(entry => entry.Value.matches).ThenBy(entry => entry.Value.splittedOptions).ThenBy(entry => entry.Key).ToList();

            return highestScore.Select(entry => entry.Key).ToList();
        }
    }
}
