/*
 * Flags a Sinumerik CPU combined with line modules connected in parallel, setting the flag on the
 * validation result that is passed along the pipeline.
 */
using System.Linq;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation
{
    /// <summary>
    /// Validates whether multiple parallel Line Modules are used on a Sinumerik configuration <br />
    /// Requirements:
    /// - AssignmentValidationPipeInput.AssignedLineModules must be set to non-empty
    /// </summary>
    public sealed class ValidateParallelLineModuleSinumerikSupport
        : PipeBase<AssignmentValidationPipeInput, AssignmentValidationData>
    {
        protected override AssignmentValidationData HandleRequest(
            AssignmentValidationPipeInput input,
            AssignmentValidationData prevResult)
        {
            if (input == null || !input.IsValid() || prevResult == null)
            {
                return prevResult;
            }

            // Counts a module only when it has more than one connection and a known construction
            // type: 2 connections with Unknown construction is skipped, while 2 connections with a
            // known type counts.
            var hasParallelSupplyUnits =
                input.AssignedLineModules.Any(
                    x => x.NumberOfParallelConnections > 1 && x.TypeOfConstruction != TypeOfConstruction.Unknown);

            // The error needs both conditions; in every other case the flag is reset to false.
            prevResult.Flags.ParallelLineModuleSinumerikSupportError =
                    input.CpuType.IsSinumerik()
                    && hasParallelSupplyUnits;

            return prevResult;
        }
    }
}
