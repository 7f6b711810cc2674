/*
 * Validates a mechanical system by calling the calculator supplied in the input and mapping its
 * parameter-consistency and transmission-consistency results into the service result. A missing
 * input, calculator or calculation result yields Ok for both checks.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.MechanicalSystems;
using System.Threading;

namespace Shared.Load.ApplicationServices.MechanicalSystems.VS_ValidateMechanicalSystem
{
    public class ValidateMechanicalSystemServiceJob : ServiceJobExBase<ValidateMechanicalSystemInput, ValidateMechanicalSystemResult>
    {
        public ValidateMechanicalSystemServiceJob(IServiceInfrastructure serviceInfrastructure)
        : base(serviceInfrastructure)
        {
        }

        public override ValidateMechanicalSystemResult Execute(ValidateMechanicalSystemInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // A missing input or calculator counts as nothing to validate: both checks report Ok,
            // and cancellation is not checked on this path.
            if (input?.MechanicalSystemCalculator is null)
            {
                return new ValidateMechanicalSystemResult(ValidationResult.Ok, ValidationResult.Ok);
            }

            cancelToken.ThrowIfCancellationRequested();

            MechanicalSystemValidationResult mechanicalSystemValidationResult = input.MechanicalSystemCalculator.Calculate();

            // A null calculation result is also reported as Ok on both checks, not as a failure.
            if (mechanicalSystemValidationResult is null)
            {
                return new ValidateMechanicalSystemResult(ValidationResult.Ok, ValidationResult.Ok);
            }

            // Argument order matters: parameter consistency goes first, transmission consistency
            // second.
            return new ValidateMechanicalSystemResult(mechanicalSystemValidationResult.ParameterConsistencyResult, mechanicalSystemValidationResult.TransmissionConsistencyResult);
        }
    }
}
