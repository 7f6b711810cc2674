/*
 * Reads a DriveCliq network's availability and topology from the provider carried in the input and
 * returns both together. Availability is fetched first because its IsAvailable flag is an argument
 * to ProvideTopology, so the topology is built with that flag.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;

public sealed class SS_GetDriveCliqTopology(IServiceInfrastructure serviceInfrastructure)
    : ServiceBase<GetDriveCliqTopologyInput, GetDriveCliqTopologyResult>(serviceInfrastructure, taskPriority: TaskPriority.High, maxRequestCacheSize: MaxRequestTableSize),
      ISS_GetDriveCliqTopology
{
    private const int MaxRequestTableSize = 15;

    protected override GetDriveCliqTopologyResult JobFunction(
        GetDriveCliqTopologyInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        ITopologyProvider? topologyProvider = input?.TopologyProvider;

        // A null input or provider yields a default result that holds fresh, empty availability
        // and topology objects.
        if (topologyProvider == null)
        {
            return new GetDriveCliqTopologyResult();
        }

        Common.DomainModel.Commons.DriveCliq.DqTopologyAvailabilityData availability = topologyProvider.ProvideAvailabilityData(cancelToken);

        // Without availability data there is no flag for ProvideTopology, so the topology is not
        // requested at all.
        if (availability == null)
        {
            return new GetDriveCliqTopologyResult();
        }

        bool isAvailable = availability.IsAvailable;
        DQTopologyData topologyData = topologyProvider.ProvideTopology(isAvailable, cancelToken);

        return new GetDriveCliqTopologyResult
        {
            Availability = availability,
            Topology = topologyData,
        };
    }
}
