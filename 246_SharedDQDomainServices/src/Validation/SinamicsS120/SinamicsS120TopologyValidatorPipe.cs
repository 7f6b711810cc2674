/*
 * Assembles the topology validation chain for S120-family main control units from two parts:
 * thirteen rules for every such topology, followed by one rule picked from the endpoints. Both
 * iterator methods are drained into one list inside the constructor, so the endpoints are read
 * only during construction, and the list is turned into an array for Pipes.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Validation.Commons.Topology;
using Shared.DQ.DomainServices.Validation.SinamicsS120.Topology;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120;

public sealed class SinamicsS120TopologyValidatorPipe : TopologyValidatorPipeBase
{
    /// <param name="endpoints">Topology endpoints with applied GetTopologyEndpoints mapper</param>
    public SinamicsS120TopologyValidatorPipe(IEnumerable<DriveCliqEndpoint> endpoints)
    {
        List<PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>> rules = [];
        rules.AddRange(GetCommonPipeItems());
        // Enumerating this lazy iterator is what runs the CPU and combi line module lookup, so the
        // choice between the two rules is made once for each pipe instance.
        rules.AddRange(GetSpecificPipeItems(endpoints));

        Pipes(rules.ToArray());
    }

    private static IEnumerable<PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>> GetCommonPipeItems()
    {
        yield return new CheckUnusedEndpoints();
        yield return new CheckCycleInTopology();
        yield return new CheckMotorModuleSafetySettings();
        yield return new CheckIslandInTopology();
        yield return new CheckMaxDriveObjectsCount();
        yield return new CheckMaxDriveObjectsCountPerLine();
        yield return new CheckMaxHubCount();
        yield return new CheckServoHighAxesOtherDriveObjects();
        yield return new Max4ExtendedOrAdvancedSafetyOnOneLine();
        yield return new CheckMaxHighPerformanceTMCount();
        yield return new CheckSamplingTimes();
        yield return new CheckMaxAxisCountPerLineWithCua();
        yield return new CheckParallelLineModules();
    }

    private static IEnumerable<PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>> GetSpecificPipeItems(IEnumerable<DriveCliqEndpoint> endpoints)
    {
        var cpu = endpoints.GetMainControlUnit().AdditionalProps.GetOrDefault<CpuType>(EndpointProperties.CpuType);
        var combiLineModulePresent = endpoints.Any(x => x.IsCombiLineModule());

        // Example: an S7-1500 CPU with at least one combi line module gets CheckManualRerouting,
        // while any other CPU, or no combi line module, gets CheckTM54FCombinations, so exactly
        // one of the two rules is added.
        if (cpu == CpuType.S7_1500 && combiLineModulePresent)
        {
            yield return new CheckManualRerouting();
        }
        else
        {
            yield return new CheckTM54FCombinations();
        }
    }
}
