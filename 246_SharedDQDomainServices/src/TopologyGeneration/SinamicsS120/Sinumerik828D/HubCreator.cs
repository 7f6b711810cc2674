/*
 * Decides whether the topology still lacks a hub by comparing the hubs already present with a
 * needed count that is at most one.
 */
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainServices.Interfaces;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainServices.Commons;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Sinumerik828D;

public sealed class HubCreator(
    IHubPropertyProvider hubPropertyProvider,
    IDateTimeProvider dateTimeProvider,
    IDBAdapterForControlElectronics ceDbAdapter,
    IEnumerable<IDriveCliqEndpointCompleter> endpointCompleters)
    : HubCreatorBase(hubPropertyProvider, dateTimeProvider, ceDbAdapter, endpointCompleters)
{
    public override bool IsHubNeeded(TopologyState state)
    {
        // A null state or a state without an endpoint list needs no hub.
        if (state is not { Endpoints: { } })
        {
            return false;
        }

        var numberOfExistingHubs = state.Endpoints.Count(endpoint => endpoint.EndpointDevice.IsHub());

        // E.g. one feed axis with two encoders and no hub yet gives 1 > 0, so a hub is needed;
        // once one hub exists it is not.
        return CalculateNeededHubCount(state) > numberOfExistingHubs;
    }

    private static int CalculateNeededHubCount(TopologyState state)
    {
        var encoderInfos = state.Endpoints.GetAxisEncoderInfos();
        foreach (var encoderInfo in encoderInfos)
        {
            // A missing slot type falls back to the enum default; the first feed or expansion axis
            // with over one encoder makes the count 1.
            var slotType = encoderInfo.GetCombiSlotType() ?? default;
            var numberOfEncoders = encoderInfo.GetEncoders().Length;

            if (slotType.IsFeed() || slotType.IsExpansion())
            {
                if (numberOfEncoders > 1)
                {
                    return 1;
                }
            }
        }

        return 0;
    }
}
