/*
 * Returns the DriveCliq network's availability and topology from the input's provider. It follows
 * the same two-step order as SS_GetDriveCliqTopology, but with its own input and result types and
 * a maxRequestCacheSize of 10 instead of 15.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.ApplicationServices.VS_ValidateDriveCliqTopology;

/// <summary>
/// Service that provides the availability data and the topology of a DQ (DriveCliq) network
/// for its validation.
/// </summary>
public sealed class VS_ValidateDriveCliqTopology(IServiceInfrastructure serviceInfrastructure)
    : ServiceBase<ValidateDriveCliqTopologyInput, ValidateDriveCliqTopologyResult>(serviceInfrastructure, taskPriority: TaskPriority.High, maxRequestCacheSize: MaxRequestTableSize),
        IVS_ValidateDriveCliqTopology
{
    private const int MaxRequestTableSize = 10;

    protected override ValidateDriveCliqTopologyResult JobFunction(
        ValidateDriveCliqTopologyInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        ITopologyProvider? topologyProvider = input?.TopologyProvider;

        // A null input or provider returns a default result rather than throwing.
        if (topologyProvider == null)
        {
            return new ValidateDriveCliqTopologyResult();
        }

        DqTopologyAvailabilityData availability = topologyProvider.ProvideAvailabilityData(cancelToken);

        // Missing availability also stops the work before the topology call, because
        // ProvideTopology needs the IsAvailable flag.
        if (availability == null)
        {
            return new ValidateDriveCliqTopologyResult();
        }

        bool isAvailable = availability.IsAvailable;
        // The token goes to both provider calls; this method makes no cancellation check of its
        // own.
        DQTopologyData topologyData = topologyProvider.ProvideTopology(isAvailable, cancelToken);

        return new ValidateDriveCliqTopologyResult
        {
            Availability = availability,
            Topology = topologyData,
        };
    }
}
