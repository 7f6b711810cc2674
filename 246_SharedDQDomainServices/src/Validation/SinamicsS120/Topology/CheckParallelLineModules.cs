/*
 * Flags line-module wiring as faulty unless all lines that report line modules come down to one
 * line. On that line, each pair of consecutive line modules must be directly connected. Lines are
 * selected by their HasLineModule flag, and more than one such line is an error at once. For
 * exactly one line, the private helper walks its line modules pairwise in endpoint order.
 */
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Topology;

public sealed class CheckParallelLineModules : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>
{
    protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult)
    {
        // Guard dog idiom
        if (input == null || input.ActualLines == null || prevResult == null)
        {
            return prevResult;
        }

        var lineModulesLine = input.ActualLines.Where(line => line.CheckFlags(flags => flags.HasLineModule)).ToArray();

        // With no line-module line the flag stays as earlier stages left it; otherwise it is
        // assigned and can be cleared to false.
        if (lineModulesLine.Length > 0)
        {
            var faultyWiring = lineModulesLine.Length > 1 || !AreLineModulesConnectedDirectly(lineModulesLine[0]);

            prevResult.ValidationFlags.ParallelLineModuleWiringError = faultyWiring;
        }

        return prevResult;
    }

    private static bool AreLineModulesConnectedDirectly(DriveCliqLine line)
    {
        var lineModules = line.Endpoints.Where(x => x.EndpointDevice.IsLineModule()).ToArray();

        // Zip with Skip(1) yields consecutive pairs: modules A, B, C give (A,B) and (B,C). Zero or
        // one module yields no pairs, so the method returns true.
        foreach ((var First, var Second) in lineModules.Zip(lineModules.Skip(1)))
        {
            // A pair counts as direct when some connection joins First's first downlink port to
            // Second's uplink port, or First's uplink to Second's first downlink. The
            // non-short-circuit | evaluates both Any calls.
            var isDirectlyConnected =
                line.Connections.Any(c => c.HasEndpointWithIdAndPort(First.Id, First.GetDownlinkPorts()[0]) &&
                    c.HasEndpointWithIdAndPort(Second.Id, Second.GetUplinkPort()))
                |
                line.Connections.Any(c => c.HasEndpointWithIdAndPort(First.Id, First.GetUplinkPort()) &&
                    c.HasEndpointWithIdAndPort(Second.Id, Second.GetDownlinkPorts()[0]));

            if (!isDirectlyConnected)
            {
                return false;
            }
        }

        return true;
    }
}
