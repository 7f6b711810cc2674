/*
 * Builds the DriveCliq suitability checklist for one topology by turning topology-level flags,
 * per-connection validation flags and hub counts into a lazy sequence of SuitabilityDetail
 * entries, each made by the injected detail factory. The status helpers inherited from
 * SuitabilityProviderBase choose between Ok, Error, Warning and Irrelevant. Most checks become
 * Irrelevant when the topology has no connections. Nine details are yielded on every run, and a
 * tenth TM54F position detail is added only when a TM54F endpoint exists.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.UI.Backend.Suitability;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.UI.Backend.Controllers.Suitability.SingleAxis;

public class SingleAxisSuitability : SuitabilityProviderBase
{
    private readonly DQTopologyData _topology;
    private readonly ISuitabilityDetailFactory _suitabilityDetailFactory;

    public SingleAxisSuitability(DQTopologyData topology, ISuitabilityDetailFactory suitabilityDetailFactory)
    {
        _topology = topology;
        _suitabilityDetailFactory = suitabilityDetailFactory;
    }

    /// <summary>
    /// Runs as an iterator, so the topology collections are read when enumeration starts, not when
    /// the method is called. Enumerating twice checks everything again against whatever the
    /// topology holds at that moment.
    /// </summary>
    public override IEnumerable<SuitabilityDetail> GetDetails()
    {
        var validatedConnections = _topology.Connections;
        var endpoints = _topology.Endpoints;
        var flags = _topology.ValidationFlags;
        var values = _topology.ValidationValues;

        // Decides the Irrelevant status of most rules: with no connections, GetErrorStatus returns
        // Irrelevant whatever the flag says.
        bool hasConnection = validatedConnections.Any();

        bool hasFrequencyConverterWithCim = endpoints.Any(x => x.EndpointDevice.IsFrequencyConverterWithCim());
        bool isTm54FRelevant = endpoints.Any(x => x.EndpointDevice == EndpointDevice.TM54F);

        yield return _suitabilityDetailFactory.CreateDetail(
            "ID_DriveCliq_MissingEndpoint_Suitability",
            GetErrorStatus(validatedConnections.Any(x => x.ValidationFlags.MissingEndpoint || x.ValidationFlags.MissingPort), hasConnection)
        );

        yield return _suitabilityDetailFactory.CreateDetail(
            "ID_DriveCliq_MultipleDqPortUse_Suitability",
            GetErrorStatus(validatedConnections.Any(x => x.ValidationFlags.ConflictWithPredefined), hasConnection)
        );

        yield return _suitabilityDetailFactory.CreateDetail(
            "ID_DriveCliq_Rules_NoCycle",
            GetErrorStatus(flags.HasCycleInTopologyError, hasConnection)
        );

        yield return _suitabilityDetailFactory.CreateDetail(
            "ID_DriveCliq_Rules_NoIslands",
            GetErrorStatus(flags.HasIslandInTopologyError, hasConnection)
        );

        // Relevant only when some endpoint is a frequency converter with CIM; otherwise the entry
        // is Irrelevant even if WrongVsmTarget flags are set.
        yield return _suitabilityDetailFactory.CreateDetail(
            "Sizer_ID_DriveCliq_VSM_Position_Suitability",
            hasFrequencyConverterWithCim
                ? GetErrorStatus(validatedConnections.Any(x => x.ValidationFlags.WrongVsmTarget), hasConnection)
                : DetailStatus.Irrelevant
        );

        // Passes the current and maximum hub counts along with the status. The status comes only
        // from the exceeded flag; the two values are not compared here.
        yield return _suitabilityDetailFactory.CreateDetail(
            "ID_DriveCliq_Rules_HubMoulesNumber",
            values.HubCount,
            values.MaxHubCount,
            GetErrorStatus(flags.MaxHubCountExceededError, hasConnection)
        );

        yield return _suitabilityDetailFactory.CreateDetail(
            "ID_DriveCliq_SocketMismatch_Suitability",
            GetErrorStatus(validatedConnections.Any(x => x.ValidationFlags.SocketTypeMismatch), hasConnection)
        );

        // A connection without a cable counts only as a warning, unlike the other connection
        // flags, which give Error.
        yield return _suitabilityDetailFactory.CreateDetail(
            "ID_DriveCliq_InvalidConnection_Suitability",
            hasConnection
                ? GetWarningStatusFromFlag(validatedConnections.Any(x => x.ValidationFlags.NoCable))
                : DetailStatus.Irrelevant
        );

        // Short cables and a too long effective cable length share one entry; either flag on any
        // connection gives Error.
        yield return _suitabilityDetailFactory.CreateDetail(
            "ID_DriveCliq_ShortCable_Suitability",
            hasConnection
                ? GetErrorStatusFromFlag(validatedConnections.Any(x => x.ValidationFlags.ShortCable ||
                                                                       x.ValidationFlags.LongEffectiveCableLength))
                : DetailStatus.Irrelevant
        );


        // The TM54F entry is left out of the sequence entirely unless at least one endpoint is a
        // TM54F.
        if (isTm54FRelevant)
        {
            // Example: two TM54F endpoints that are both listed in UnusedEndpoints give 2 == 2, so
            // the status becomes Irrelevant. With one of them in use the counts are 1 and 2, and
            // the error flag decides.
            var status = GetErrorStatus(flags.HasInvalidTM54FCombinationError, hasConnection);

            // when no TM54F is used skip this rule (state of entry can still be "Not relevant")
            if (values.UnusedEndpoints.Count(x => x.EndpointDevice == EndpointDevice.TM54F) ==
                endpoints.Count(x => x.EndpointDevice == EndpointDevice.TM54F))
                status = DetailStatus.Irrelevant;

            yield return _suitabilityDetailFactory.CreateDetail(
                "ID_DriveCliq_Rules_TM54FPosition",
                status
            );
        }
    }
}
