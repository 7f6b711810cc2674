using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation;

/// <summary>
/// Defines the <see cref="MixableBase" />
/// </summary>
public abstract class MixableBase : PipeBase<AssignmentValidationPipeInput, AssignmentValidationData>
{
    /// <summary>
    /// get method to know if cuMode is MXTOPT only when there are optional axes available. Only after reading the updated axes.
    /// </summary>
    /// <param name="input">input</param>
    /// <returns>Boolean</returns>
    protected static bool IsMixedMode(AssignmentValidationPipeInput input)
    {
        // An invalid input is treated as not mixed rather than raising.
        if (!input.IsValid())
        {
            return false;
        }

        // True only when at least one axis is Optional and at least one other is MxResource,
        // Optimized or MxHighPerformance; a list of only Optional axes, or none, is not mixed.
        return input.AssignedAxes.Any(container => container.ControlMode == ControlMode.V_f)
            && input.AssignedAxes.Any(container => container.ControlMode == ControlMode.Servo
                                                   || container.ControlMode == ControlMode.Vector
                                                   || container.ControlMode == ControlMode.Vector_FW64);
    }
}
