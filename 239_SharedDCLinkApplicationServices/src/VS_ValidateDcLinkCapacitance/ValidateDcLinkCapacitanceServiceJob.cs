/*
 * Runs one DC link capacitance validation by calling the injected validator in four dependent
 * steps: suitability values, suitability limits, validation flags, then validation results. Each
 * step takes the outputs of the ones before it, so the calls must stay in this order. The four
 * outputs are packed into one result object. The dimensioning spec provider is optional; without
 * it the under-voltage, ambient conditions and line voltage reach the validator as null.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.DCLink.DomainModel.DcLinkCapacitance;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.Common.ApplicationServices.Commons.Progress;
using System.Threading;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance
{
    /// <summary>
    /// Job executed by VS_ValidateDcLinkCapacitance; it holds no state besides the validator, so
    /// each Execute call is independent.
    /// </summary>
    public class ValidateDcLinkCapacitanceServiceJob : ServiceJobExBase<ValidateDcLinkCapacitanceInput, ValidateDcLinkCapacitanceResult>
    {
        private readonly IDcLinkCapacitanceValidator _dcLinkCapacitanceValidator;

        public ValidateDcLinkCapacitanceServiceJob(IServiceInfrastructure serviceInfrastructure, IDcLinkCapacitanceValidator dcLinkCapacitanceValidator) :
            base(serviceInfrastructure)
        {
            _dcLinkCapacitanceValidator = dcLinkCapacitanceValidator;
        }

        public override ValidateDcLinkCapacitanceResult Execute(ValidateDcLinkCapacitanceInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // A null input gives a default-constructed result, and the validator is not called at
            // all.
            if (input == null)
            {
                return new ValidateDcLinkCapacitanceResult();
            }

            // Values come only from the module lists and the precomputed total capacitances;
            // limits are computed separately below.
            var suitabilityValues = _dcLinkCapacitanceValidator.GetSuitabilityValues(input.CapacitorModules,
                                                                                      input.BrakingModules,
                                                                                      input.CalculatedTotalCapacitanceValues);

            // Computed before the limits call because it is one of its arguments; it stays null
            // when no provider is set.
            var minUnderVoltage = input.DimSpecProvider?.CalculateMinUnderVoltage();

            var suitabilityLimits = _dcLinkCapacitanceValidator.GetSuitabilityLimits(input.CapacitorModules,
                                                                                     input.CalculatedTotalCapacitanceValues,
                                                                                     input.LineModuleData,
                                                                                     input.DimSpecProvider?.AmbientConditions,
                                                                                     input.NumberOfParallelConnections,
                                                                                     minUnderVoltage,
                                                                                     input.DimSpecProvider?.LineVoltage,
                                                                                     input.MotorModuleOrderNumbers);

            // Flags compare the values against the limits for the given motor and line modules, so
            // both must already exist.
            var calculatedValidationFlags = _dcLinkCapacitanceValidator.GetValidationFlags(input.MotorModuleOrderNumbers,
                                                                                           input.LineModuleData,
                                                                                           suitabilityValues,
                                                                                           suitabilityLimits);

            // Results consume the flags as well as the values and limits, so this call has to come
            // last.
            var suitabilityValidationResults = _dcLinkCapacitanceValidator.GetValidationResults(input.LineModuleData,
                                                                                                 suitabilityValues,
                                                                                                 suitabilityLimits,
                                                                                                 calculatedValidationFlags);

            return new ValidateDcLinkCapacitanceResult(suitabilityValues,
                                                       suitabilityLimits,
                                                       suitabilityValidationResults,
                                                       calculatedValidationFlags);
        }
    }
}
