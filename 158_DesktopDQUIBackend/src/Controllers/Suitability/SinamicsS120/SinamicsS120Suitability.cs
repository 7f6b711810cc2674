/*
 * Builds the list of suitability checks shown for a DriveCliq topology from the flags and counts
 * already stored on it. Count checks pair a measured value with a limit that is either fixed or
 * taken from the topology. Most statuses are passed through GetErrorStatus together with whether
 * any connection exists. Some checks are marked Irrelevant when their device or connection is
 * absent, and a few appear only when their flag is set. The method is an iterator, so the topology
 * is read again each time the result is enumerated, not when GetDetails is called.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.UI.Backend.Suitability;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Desktop.DQ.UI.Backend.Controllers.Suitability.SinamicsS120;

public sealed class SinamicsS120Suitability(
        DQTopologyData topology, ISuitabilityDetailFactory suitabilityDetailFactory) 
    : SuitabilityProviderBase
{
    private readonly DQTopologyData _topology = topology;
    private readonly ISuitabilityDetailFactory _suitabilityDetailFactory = suitabilityDetailFactory;

    public override IEnumerable<SuitabilityDetail> GetDetails()
    {
        var validatedConnections = _topology.Connections;
        var additionalConnectedEndpoints = _topology.Endpoints;
        // Endpoints listed as unused are removed here, so the high-performance TM limit and the
        // CUA check count only endpoints still in use. Except also drops duplicates.
        var connectedEndpointsWithoutTarget = _topology.Endpoints.Except(_topology.ValidationValues.UnusedEndpoints);

        var validationFlags = _topology.ValidationFlags;
        var validationValues = _topology.ValidationValues;

        // Most statuses below depend on whether the topology holds at least one connection, so
        // this is computed once and reused.
        var hasConnection = validatedConnections.Any();
        var hasLineModule = additionalConnectedEndpoints.Any(x => x.EndpointDevice.IsLineModule());
        var isHighPerformanceTMLimitReached = connectedEndpointsWithoutTarget.IsMaxHighPerformanceTMLimitExceeded();
        var isCuaConnectedToCu = connectedEndpointsWithoutTarget.Any(x => x.EndpointDevice.IsFrequencyConverterWithCua());

        // The drive object count for the whole control unit is checked against a fixed limit of
        // 24.
        yield return _suitabilityDetailFactory.CreateDetail("ID_DriveCliq_Rules_DriveObjectsCUNumber",
            validationValues.DriveObjectsCount,
            24,
            GetErrorStatus(validationFlags.MaxDriveObjectsCountExceededError, hasConnection)
        );

        yield return _suitabilityDetailFactory.CreateDetail("ID_DriveCliq_Rules_DriveObjectsPortNumber",
            validationValues.DriveObjectsCountPerLine,
            14,
            GetErrorStatus(validationFlags.MaxDriveObjectsCountPerLineExceededError, hasConnection)
        );

        // Unlike the other count checks, the hub limit is not a constant but comes from the
        // topology's validation values.
        yield return _suitabilityDetailFactory.CreateDetail("ID_DriveCliq_Rules_HubMoulesNumber",
            validationValues.HubCount,
            validationValues.MaxHubCount, 
            GetErrorStatus(validationFlags.MaxHubCountExceededError, hasConnection)
        );

        yield return _suitabilityDetailFactory.CreateDetail("ID_DriveCliq_Rules_SafetyAxesPortNumber",
            validationValues.ExtendedOrAdvancedSafetyCount,
            4, 
            GetErrorStatus(validationFlags.MaxExtendedOrAdvancedSafetyCountExceededError, hasConnection)
        );

        // The limit shown is 2 when the in-use endpoints exceed the high-performance TM limit and
        // 3 otherwise. For example, a true check gives a row comparing MaxHighPerformanceTMCount
        // with 2.
        yield return _suitabilityDetailFactory.CreateDetail("ID_HighPerformanceTMSuitability",
            validationValues.MaxHighPerformanceTMCount,
            isHighPerformanceTMLimitReached 
                ? 2
                : 3,
            GetErrorStatus(validationFlags.MaxHighPerformanceTMCountPerLineExceededError, hasConnection)
        );

        // The parallel line module row is added only when its flag is set, so a clean topology
        // shows no row for it at all.
        if (validationFlags.ParallelLineModuleWiringError)
        {
            yield return _suitabilityDetailFactory.CreateDetail("Sizer_ID_DriveCliq_Rules_ParallelLineModule_Wiring",
                GetErrorStatus(validationFlags.ParallelLineModuleWiringError, hasConnection)
            );
        }

        // Only relevant when some in-use endpoint is a frequency converter with a CUA. Both the
        // CUA-first and not-CUA-first axis count flags feed one status, and whether connections
        // exist is not considered.
        yield return _suitabilityDetailFactory.CreateDetail("Sizer_ID_DriveCLiQ_Suitability_MaxAxisCount_WithCua",
            isCuaConnectedToCu
                ? GetErrorStatusFromFlag(
                    validationFlags.MaxAxisCountPerLineExceededWithCuaFirstError
                    || validationFlags.MaxAxisCountPerLineExceededWithNotCuaFirstError
                )
                : DetailStatus.Irrelevant
        );

        yield return _suitabilityDetailFactory.CreateDetail("ID_DriveCliq_ServoMix_Suitability",
            GetErrorStatus(validationFlags.ServoHighMixedWithOtherError, hasConnection)
        );

        yield return _suitabilityDetailFactory.CreateDetail("Sizer_ID_DriveCliq_SamplingTimesPerLine_Suitability",
            GetErrorStatus(validationFlags.IncompatibleSamplingTimesOnLineError, hasConnection)
        );

        // The VSM target check applies only when some endpoint is a line module; otherwise it is
        // marked Irrelevant whatever the connection flags hold.
        yield return _suitabilityDetailFactory.CreateDetail("Sizer_ID_DriveCliq_VSM_Position_Suitability",
            hasLineModule
                ? GetErrorStatus(validatedConnections.Any(x => x.ValidationFlags.WrongVsmTarget), hasConnection)
                : DetailStatus.Irrelevant
        );

        yield return _suitabilityDetailFactory.CreateDetail("ID_DriveCliq_SocketMismatch_Suitability",
            GetErrorStatus(validatedConnections.Any(x => x.ValidationFlags.SocketTypeMismatch), hasConnection)
        );

        // A missing endpoint and a missing port on any connection both set this single status.
        yield return _suitabilityDetailFactory.CreateDetail("ID_DriveCliq_MissingEndpoint_Suitability",
            GetErrorStatus(validatedConnections.Any(
                x => x.ValidationFlags.MissingEndpoint || x.ValidationFlags.MissingPort), hasConnection
            )
        );

        // A connection without a cable raises only a warning, not an error, and the row is
        // Irrelevant when no connections exist.
        yield return _suitabilityDetailFactory.CreateDetail("ID_DriveCliq_InvalidConnection_Suitability",
            hasConnection 
                ? GetWarningStatusFromFlag(validatedConnections.Any(x => x.ValidationFlags.NoCable))
                : DetailStatus.Irrelevant
        );

        // A cable that is too short and an effective cable length that is too long share this one
        // error status.
        yield return _suitabilityDetailFactory.CreateDetail("ID_DriveCliq_ShortCable_Suitability",
            hasConnection 
                ? GetErrorStatusFromFlag(validatedConnections.Any(
                    x => x.ValidationFlags.ShortCable || x.ValidationFlags.LongEffectiveCableLength)
                  )
                : DetailStatus.Irrelevant
        );

        yield return _suitabilityDetailFactory.CreateDetail("ID_DriveCliq_Rules_NoCycle", 
            GetErrorStatus(validationFlags.HasCycleInTopologyError, hasConnection)
        );

        yield return _suitabilityDetailFactory.CreateDetail("ID_DriveCliq_Rules_NoIslands", 
            GetErrorStatus(validationFlags.HasIslandInTopologyError, hasConnection)
        );

        // The last three rows are added only when their condition is true, always with Warning
        // status, so they never appear as passed.
        if (validationFlags.HasInvalidTM54FCombinationError)
        {
            yield return _suitabilityDetailFactory.CreateDetail("ID_DriveCliq_Rules_TM54FPosition", DetailStatus.Warning);
        }

        if (validationFlags.ManualReroutingNotSupportedError)
        {
            yield return _suitabilityDetailFactory.CreateDetail("Sizer_ID_DriveCliq_Rules_ManualReroutingSupported", DetailStatus.Warning);
        }

        if (validatedConnections.Any(x => x.ValidationFlags.WrongChassisLineModuleTarget))
        {
            yield return _suitabilityDetailFactory.CreateDetail("Sizer_ID_DriveCliq_ChassisLineModuleTarget_Suitability", DetailStatus.Warning);
        }
    }
}
