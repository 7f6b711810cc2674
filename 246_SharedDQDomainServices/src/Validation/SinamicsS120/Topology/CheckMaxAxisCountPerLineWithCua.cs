/*
 * Sets axis-count error flags for lines that carry a frequency converter with CUA. Lines are first
 * filtered to those with at least one such endpoint. For each, an axis count is taken and compared
 * to a limit that depends on whether the endpoint at index 1 is itself a CUA converter. The flags
 * are combined with |=, so a true value from an earlier line or an earlier pipeline stage is kept.
 */
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Topology;

/// <summary>
/// Validates that no more axis can be connected to a drive up-link as a summarized value of all enabled axis.
/// </summary>
/// <remarks>
/// <seealso cref="DomainServices.Validation.Commons.Topology.TopologyValidationPipeLine"/>
/// <seealso cref="PipeBase{TInput,TResult}"/>
/// </remarks>
public sealed class CheckMaxAxisCountPerLineWithCua : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>
{
    protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult)
    {
        // A missing or empty line list returns prevResult untouched, so results from earlier
        // stages pass through.
        if (input == null || input.ActualLines == null || !input.ActualLines.Any())
        {
            return prevResult;
        }

        // This is a lazy query; it is evaluated as the loop below walks it.
        var linesWithConvertersWithEnabledCua = input.ActualLines.Where(x => x.Endpoints.Any(a => a.EndpointDevice.IsFrequencyConverterWithCua()));

        foreach (DriveCliqLine line in linesWithConvertersWithEnabledCua)
        {
            var lineAxisCount = line.GetAxisCountForCuaLine();

            if (line.Endpoints[1].EndpointDevice.IsFrequencyConverterWithCua())
            {
                // Example: 6 axes with a CUA converter at index 1 sets this flag (6 > 5), while 6
                // axes without one stays under its limit of 6.
                prevResult.ValidationFlags.MaxAxisCountPerLineExceededWithCuaFirstError |= lineAxisCount > 5;
            }
            else
            {
                prevResult.ValidationFlags.MaxAxisCountPerLineExceededWithNotCuaFirstError |= lineAxisCount > 6;
            }
        }

        return prevResult;
    }
}
