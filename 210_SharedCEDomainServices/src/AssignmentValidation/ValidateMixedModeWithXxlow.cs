using System.Linq;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation
{
    /// <summary>
    /// Checks that no axis is assigned with performance level XXLOW in mixed mode <br />
    /// Mixed Mode means that there are servo axes and vector axes in the assignment
    /// Requirements:
    /// - AssignmentValidationPipeInput.AssignedAxes must be set to non-empty
    /// linemodules are must be set to non-empty
    /// </summary>
    public sealed class ValidateMixedModeWithXxlow : MixableBase
    {
        protected override AssignmentValidationData HandleRequest(
            AssignmentValidationPipeInput input,
            AssignmentValidationData prevResult)
        {
            if (!input.IsValid() || prevResult == null)
            {
                return prevResult;
            }

            // The XXLOW scan runs only when IsMixedMode says servo and vector axes are both
            // present, so a servo-only or vector-only assignment never raises this error.
            var hasXXLowError =
                IsMixedMode(input)
                && input.AssignedAxes.Any(c => c.Performance.Level == PerformanceLevel.Xxlow);

            // Assigned outright, so a stale true is reset to false once the assignment is no
            // longer mixed or no XXLOW axis remains.
            prevResult.Flags.MixedModeWithXxlowError = hasXXLowError;

            return prevResult;
        }
    }
}
