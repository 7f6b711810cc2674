/*
 * Checks the summed DC link power of a drive configuration and reports per-value flags plus an
 * overall verdict. JobFunction gets the power values and a calculation state from
 * PowerDataCalculations. A switch maps that state onto four flags: continuous, maximum,
 * regenerative continuous and regenerative maximum. SumStateCalculator then folds the flags into
 * one result. Only the total sums are copied into the returned power values.
 */
using System.Collections.Generic;
using System.Threading;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices;

#pragma warning disable CA1708 // Identifiers should differ by more than case
// ReSharper disable once CheckNamespace
namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability
{
    /// <summary>
    /// Scheduled service; the base class runs JobFunction for each request at normal priority.
    /// </summary>
    public class VS_ValidateDcLinkPowerSuitability
        : ServiceBase<ValidateDcLinkPowerSuitabilityInput, ValidateDcLinkPowerSuitabilityResult>,
          IVS_ValidateDcLinkPowerSuitability
    {
        /// <summary>
        /// Request table limit handed to the base class.
        /// </summary>
        private const int MaxRequestTableSize = 25;

        public VS_ValidateDcLinkPowerSuitability(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }

        protected override ValidateDcLinkPowerSuitabilityResult
            JobFunction(ValidateDcLinkPowerSuitabilityInput input,
                        CancelableProgress<int> progress,
                        CancellationToken cancelToken)
        {
            // Starts all four flags at Unknown, so a calculation state not named in the switch
            // leaves every flag Unknown.
            var suitabilityValidationResults = new CalculatedPowerValuesValidation(ValidationResult.Unknown,
                                                                                   ValidationResult.Unknown,
                                                                                   ValidationResult.Unknown,
                                                                                   ValidationResult.Unknown);

            // powerValues may be null, for example on a failed calculation; resultState picks the
            // flag pattern below.
            var (powerValues, resultState) = PowerDataCalculations.GetPowerValues(input);

            switch (resultState)
            {
                // Only the first flag (continuous total) is set to Error; the other three stay Ok.
                case PowerCalculationValidationResult.TotalContError:
                    suitabilityValidationResults = new CalculatedPowerValuesValidation(ValidationResult.Error,
                                                                                       ValidationResult.Ok,
                                                                                       ValidationResult.Ok,
                                                                                       ValidationResult.Ok);
                    break;
                // Only the second flag (maximum total) is Error.
                case PowerCalculationValidationResult.TotalMaxError:
                    suitabilityValidationResults = new CalculatedPowerValuesValidation(ValidationResult.Ok,
                                                                                       ValidationResult.Error,
                                                                                       ValidationResult.Ok,
                                                                                       ValidationResult.Ok);
                    break;
                // The first two flags are Error and both regenerative flags stay Ok.
                case PowerCalculationValidationResult.TotalContAndMaxError:
                    suitabilityValidationResults = new CalculatedPowerValuesValidation(ValidationResult.Error,
                                                                                       ValidationResult.Error,
                                                                                       ValidationResult.Ok,
                                                                                       ValidationResult.Ok);
                    break;
                // A total error and a paraxial error are treated alike: all four flags become
                // Error.
                case PowerCalculationValidationResult.TotalError:
                case PowerCalculationValidationResult.ParaxialError:
                    suitabilityValidationResults = new CalculatedPowerValuesValidation(ValidationResult.Error,
                                                                                       ValidationResult.Error,
                                                                                       ValidationResult.Error,
                                                                                       ValidationResult.Error);
                    break;
                case PowerCalculationValidationResult.Ok:
                    suitabilityValidationResults = new CalculatedPowerValuesValidation(ValidationResult.Ok,
                                                                                       ValidationResult.Ok,
                                                                                       ValidationResult.Ok,
                                                                                       ValidationResult.Ok);
                    break;
            }
            // Cancellation is checked once, after the calculation and mapping. A cancelled request
            // throws here and no result is built.
            cancelToken.ThrowIfCancellationRequested();

            // The overall verdict is derived from the four flags alone, not from the power
            // numbers.
            var powerSuitabilityValidationResult = GetPowerSuitabilityValidationResult(suitabilityValidationResults);

            // Stays null when the calculation gave no power values; the flags and verdict are
            // still returned.
            CalculatedPowerValues? suitabilityPowerValues = null;
            if (null != powerValues)
            {
                // Copies continuous, maximum, regenerative and additional totals from
                // TotalSumOfPowerValues. Every other constructor slot gets its default value.
                suitabilityPowerValues = new
                    CalculatedPowerValues(powerValues.TotalSumOfPowerValues.ContinuousPower,
                                          powerValues.TotalSumOfPowerValues.MaxPower,
                                          powerValues.TotalSumOfPowerValues.RegenerativeContinuousPower,
                                          powerValues.TotalSumOfPowerValues.RegenerativeMaxPower,
                                          default,
                                          powerValues.TotalSumOfPowerValues.AdditionalContinuousPower,
                                          powerValues.TotalSumOfPowerValues.AdditionalMaxPower,
                                          default,
                                          default,
                                          default,
                                          default,
                                          default
                                      );
            }

            return new ValidateDcLinkPowerSuitabilityResult(suitabilityPowerValues,
                                                            suitabilityValidationResults,
                                                            powerSuitabilityValidationResult);
        }

        /// <summary>
        /// Collects the four flags in a fixed order and returns the combined state from
        /// SumStateCalculator.
        /// </summary>
        private static ValidationResult GetPowerSuitabilityValidationResult(CalculatedPowerValuesValidation calculatedPowerValuesValidation)
        {
            var validationStates = new List<ValidationResult>
            {
                calculatedPowerValuesValidation.ContinuousPowerValid,
                calculatedPowerValuesValidation.MaxPowerValid,
                calculatedPowerValuesValidation.RegenerativeContinuousPowerValid,
                calculatedPowerValuesValidation.RegenerativeMaxPowerValid
            };

            return SumStateCalculator.GetSumState(validationStates);
        }
    }
}
