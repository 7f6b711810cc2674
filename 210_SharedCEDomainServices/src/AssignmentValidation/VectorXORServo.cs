/*
 * Flags an assignment that mixes servo-controlled and vector-controlled axes, counting each kind
 * and storing the outcome on the validation result shared along the pipeline.
 */
using System.Linq;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation
{
    /// <summary>
    /// Validates whether there is no exclusive XOR applied on either Servo or Vector axis <br />
    /// Requirements:
    /// - AssignmentValidationPipeInput.AssignedAxes must be set to non-empty
    /// </summary>
    public sealed class VectorXORServo
        : PipeBase<AssignmentValidationPipeInput, AssignmentValidationData>
    {
        protected override AssignmentValidationData HandleRequest(AssignmentValidationPipeInput input,
            AssignmentValidationData prevResult)
        {
            if (!input.IsValid() || prevResult == null)
            {
                return prevResult;
            }
            
            var servoQuantity =
                input.AssignedAxes.Count(container => container.ControlMode == ControlMode.Servo);
            // Vector_FW64 counts as vector, and axes in any other control mode fall into neither
            // count.
            var vectorQuantity = input.AssignedAxes.Count(container =>
                container.ControlMode == ControlMode.Vector || container.ControlMode == ControlMode.Vector_FW64);

            // Set only when both counts are non-zero: 2 servo and 1 Vector_FW64 gives true, while
            // 3 servo and 0 vector gives false.
            prevResult.Flags.VectorXORServoError =
                servoQuantity > 0 && vectorQuantity > 0;

            return prevResult;
        }
    }
}
