/*
 * Records the highest number of high-performance terminal modules on any single line. It raises an
 * error only when two conditions both hold: an extension check over the distinct endpoints of all
 * lines reports the limit exceeded, and the busiest line has more than two such modules.
 */
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Topology;

public sealed class CheckMaxHighPerformanceTMCount : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>
{
    private const int MaxHighPerformanceTMCountPerLine = 2;

    protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult)
    {
        // Guard dog idiom
        if (input == null || input.ActualLines == null || !input.ActualLines.Any())
        {
            return prevResult;
        }

        // The guard above keeps this sequence non-empty, which Max over int requires.
        var maxHighPerformanceTMCount = input.ActualLines.Max(x => x.Endpoints
            .Count(c => c.EndpointDevice.GetTerminalModuleCategory() == TerminalModuleCategory.HighPerformance));

        prevResult.ValidationValues.MaxHighPerformanceTMCount = maxHighPerformanceTMCount;

        // Distinct drops endpoints listed on more than one line before the whole-topology check.
        // Example: a busiest line with 3 modules meets the per-line part (3 > 2), but the flag is
        // set only if the extension check is also true.
        var isLimitExceeded = input.ActualLines
            .SelectMany(x => x.Endpoints)
            .Distinct()
            .IsMaxHighPerformanceTMLimitExceeded()
            && maxHighPerformanceTMCount > MaxHighPerformanceTMCountPerLine;

        if (isLimitExceeded)
        {
            prevResult.ValidationFlags.MaxHighPerformanceTMCountPerLineExceededError = true;
        }

        return prevResult;
    }
}
