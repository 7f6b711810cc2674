/*
 * Extension methods answer questions about DriveCliqEndpoint values and collections: which
 * endpoint is the main control unit, which converter serves an axis group, which ports are uplink
 * and downlink, and whether a topology can be generated. Endpoints are linked mainly through
 * GroupingInfo.GroupId. That id is matched against axis Ids from GetAxes or against the Combi
 * internal axes stored in AdditionalProps. GetCombiSlotType feeds the Combi encoder and DMS
 * predicates, and GetAxisEncoderInfos groups encoder and DMS endpoints by group id. No state is
 * shared, and each method reads only its arguments.
 */
using System.Text;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.Extensions;

public static class DriveCliqEndpointExtensions
{
    #region 1. 基础查询与业务逻辑

    /// <summary>
    /// With several control units, the result skips any whose device is EndpointDevice.None or a
    /// single-axis control unit, so null comes back when every candidate is one of those.
    /// </summary>
    public static DriveCliqEndpoint? GetMainControlUnit(this IEnumerable<DriveCliqEndpoint> endpoints)
    {
        ArgumentNullException.ThrowIfNull(endpoints, nameof(endpoints));

        var controlUnits = endpoints.Where(x => x.EndpointDevice.IsControlUnit()).ToArray();

        if (controlUnits.Length == 0) return null;
        if (controlUnits.Length is 1) return controlUnits[0];

        // Return the one that is not single and not dummy.
        return controlUnits.FirstOrDefault(x =>
            x.EndpointDevice is not EndpointDevice.None &&
            !x.EndpointDevice.IsSingleAxisControlUnit());
    }

    public static bool IsMaxHighPerformanceTMLimitExceeded(this IEnumerable<DriveCliqEndpoint> endpoints)
    {
        ArgumentNullException.ThrowIfNull(endpoints, nameof(endpoints));

        // Counts high-performance terminal modules and reports true only for four or more, e.g.
        // three gives false.
        return endpoints.Count(x => x.EndpointDevice.GetTerminalModuleCategory() == TerminalModuleCategory.HighPerformance) > 3;
    }

    /// <summary>
    /// For a VSM, the related converter is the line module with the same group id. Otherwise a
    /// Combi line module whose internal axes contain the group id wins, and failing that the first
    /// motor module or frequency converter whose axes contain it.
    /// </summary>
    public static DriveCliqEndpoint? GetRelatedConverter(this IEnumerable<DriveCliqEndpoint> endpoints, DriveCliqEndpoint referenceEndpoint)
    {
        ArgumentNullException.ThrowIfNull(endpoints, nameof(endpoints));
        ArgumentNullException.ThrowIfNull(referenceEndpoint, nameof(referenceEndpoint));

        // A converter has no related converter, and without GroupingInfo there is no group id to
        // match on.
        if (referenceEndpoint.EndpointDevice.IsConverter() || referenceEndpoint.GroupingInfo is null)
        {
            return null;
        }

        if (referenceEndpoint.EndpointDevice.IsVsm())
        {
            return endpoints.FirstOrDefault(e => e.EndpointDevice.IsLineModule() && e.GroupingInfo?.GroupId == referenceEndpoint.GroupingInfo.GroupId);
        }

        var relatedConverter = endpoints.FirstOrDefault(e =>
            e.IsCombiLineModule() && e.GetCombiInternalAxis(referenceEndpoint.GroupingInfo.GroupId) is not null);

        // Tried only when no Combi line module matched; a null GetAxes result counts as no match
        // through the == true comparison.
        relatedConverter ??= endpoints.FirstOrDefault(e =>
            e.EndpointDevice.IsMotorModuleOrFrequencyConverter() &&
            e.GetAxes()?.Any(axis => axis.Id == referenceEndpoint.GroupingInfo.GroupId) == true);

        return relatedConverter;
    }

    #endregion

    #region 2. 性能等级与特殊判定

    /// <summary>
    /// True only when the master axis uses servo control at high performance level; no axes or no
    /// master gives false.
    /// </summary>
    public static bool IsServoHigh(this DriveCliqEndpoint endpoint)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        var axis = endpoint.GetAxes()?.Master;
        return axis is not null
            && axis.ControlMode == ControlMode.Servo
            && axis.PerformanceLevel == PerformanceLevel.High;
    }

    /// <summary>
    /// Besides servo-high endpoints, high-performance terminal modules, hubs and control units also
    /// count as compatible.
    /// </summary>
    public static bool IsCompatibleWithServoHigh(this DriveCliqEndpoint endpoint)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        return endpoint.IsServoHigh()
            || endpoint.EndpointDevice.GetTerminalModuleCategory() == TerminalModuleCategory.HighPerformance
            || endpoint.EndpointDevice.IsHub()
            || endpoint.EndpointDevice.IsControlUnit();
    }

    public static double? GetSamplingTime(this DriveCliqEndpoint endpoint)
    {
        ArgumentNullException.ThrowIfNull(endpoint);

        if (endpoint.GetAxes() is { } axes)
        {
            // Prefers the axis for this endpoint's group id and falls back to the master axis's
            // sampling time when the indexer returns no axis.
            var axis = axes[endpoint.GroupingInfo?.GroupId];
            return axis is not null ? axis.SamplingTime : axes.Master?.SamplingTime;
        }
        else if (endpoint.EndpointDevice.IsLineModule() &&
                 endpoint.AdditionalProps.TryGet(EndpointProperties.LineModuleSamplingTime, out double samplingTime))
        {
            return samplingTime;
        }
        // Reached for endpoints without axes that are not line modules, or line modules lacking
        // the stored sampling time.
        return null;
    }

    #endregion

    #region 3. 端口操作

    public static bool HasPort(this DriveCliqEndpoint endpoint, Port port)
    {
        // A null endpoint is treated as having no port rather than throwing.
        return endpoint != null && endpoint.Ports.Any(dqPort => dqPort.Port == port);
    }

    public static Port GetUplinkPort(this DriveCliqEndpoint endpoint)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        if (endpoint.Ports.Any() is false)
        {
            throw new ArgumentException("The given Endpoint has no port");
        }

        // The first entry of Ports is the uplink; GetDownlinkPorts returns the entries after it.
        return endpoint.Ports[0].Port;
    }

    public static Port[] GetDownlinkPorts(this DriveCliqEndpoint endpoint)
    {
        ArgumentNullException.ThrowIfNull(endpoint);
        if (endpoint.Ports.Any() is false)
        {
            throw new ArgumentException("The given Endpoint has no port");
        }

        // Downlinks are the ports after the first, e.g. [A,B,C] gives [B,C]. A single-axis control
        // unit with exactly one port returns that port instead of an empty array; any other
        // one-port endpoint gives [].
        return endpoint.EndpointDevice.IsSingleAxisControlUnit() && endpoint.Ports.Length == 1
            ? endpoint.Ports.Select(dqPort => dqPort.Port).ToArray()
            : endpoint.Ports.Skip(1).Select(dqPort => dqPort.Port).ToArray();
    }

    #endregion

    #region 4. 组合端点逻辑 (Combi)

    /// <summary>
    /// Looks up axisId among the values of the InternalAxes property; null for a null or non-Combi
    /// endpoint, a missing property or no matching Id.
    /// </summary>
    public static AxisForDriveCliq? GetCombiInternalAxis(this DriveCliqEndpoint endpoint, string axisId)
    {
        if (endpoint is not null &&
            endpoint.IsCombiLineModule() &&
            endpoint.AdditionalProps.TryGet<IReadOnlyDictionary<CombiSlotType, AxisForDriveCliq>>(EndpointProperties.InternalAxes, out var internalAxes))
        {
            return internalAxes.Values.FirstOrDefault(v => v.Id == axisId);
        }
        return null;
    }

    /// <summary>
    /// Every name is preceded by a line break, so two devices give newline, A, newline, B; null or
    /// empty input gives an empty string.
    /// </summary>
    public static string GetUnusedDevicesText(this IEnumerable<DriveCliqEndpoint> unusedDevices)
    {
        if (unusedDevices is not null && unusedDevices.Any())
        {
            var text = new StringBuilder();
            foreach (var device in unusedDevices)
            {
                text.AppendLine();
                text.Append(device.FullName);
            }

            return text.ToString();
        }

        return string.Empty;
    }

    #region Combi Module Identification

    /// <summary>
    /// These predicates rely on GetCombiSlotType finding the axis whose Id equals the endpoint's
    /// group id; when it returns null, each of them gives false.
    /// </summary>
    public static bool IsCombiInternalMotorEncoder(this DriveCliqEndpoint endpoint) =>
        endpoint is not null && endpoint.IsMotorEncoder() && GetCombiSlotType(endpoint) is { } type && type.IsInternal();

    public static bool IsCombiExpansionMotorEncoder(this DriveCliqEndpoint endpoint) =>
        endpoint is not null && endpoint.IsMotorEncoder() && GetCombiSlotType(endpoint) is { } type && type.IsExpansion();

    public static bool IsCombiMotorEncoder(this DriveCliqEndpoint endpoint) => endpoint.IsCombiInternalMotorEncoder() || endpoint.IsCombiExpansionMotorEncoder();

    public static bool IsCombiInternalDms(this DriveCliqEndpoint endpoint) =>
        endpoint is not null && endpoint.IsDms() && GetCombiSlotType(endpoint) is { } type && type.IsInternal();

    public static bool IsCombiSpindleDms(this DriveCliqEndpoint endpoint) =>
        endpoint is not null && endpoint.IsDms() && GetCombiSlotType(endpoint) == CombiSlotType.Spindle;

    /// <summary>
    /// A feed DMS is any internal DMS whose slot type is not Spindle.
    /// </summary>
    public static bool IsCombiFeedDms(this DriveCliqEndpoint endpoint) => endpoint.IsCombiInternalDms() && !endpoint.IsCombiSpindleDms();

    public static bool IsCombiExpansionDms(this DriveCliqEndpoint endpoint) =>
        endpoint is not null && endpoint.IsDms() && GetCombiSlotType(endpoint) is { } type && type.IsExpansion();

    public static bool IsCombiDms(this DriveCliqEndpoint endpoint) => endpoint.IsCombiInternalDms() || endpoint.IsCombiExpansionDms();

    #endregion

    #endregion

    #region 5. 其他关联查找

    /// <summary>
    /// Only motor encoders and DMS endpoints get a result, which is the first single-axis control
    /// unit in the collection regardless of grouping.
    /// </summary>
    public static DriveCliqEndpoint? GetRelatedSingleAxisModuleEnd(this IEnumerable<DriveCliqEndpoint> endpoints, DriveCliqEndpoint referenceEndpoint)
    {
        ArgumentNullException.ThrowIfNull(endpoints);
        ArgumentNullException.ThrowIfNull(referenceEndpoint);

        if (!referenceEndpoint.IsMotorEncoder() && !referenceEndpoint.IsDms())
        {
            return null;
        }

        return endpoints.FirstOrDefault(e => e.EndpointDevice.IsSingleAxisControlUnit());
    }

    public static bool CanGenerateTopology(this DriveCliqEndpoint[] endpoints)
    {
        return endpoints.CanGenerateMultiAxesTopology() || endpoints.CanGenerateSingleAxisTopology();
    }

    private static bool CanGenerateSingleAxisTopology(this DriveCliqEndpoint[] endpoints)
    {
        // Needs a single-axis control unit plus more than one endpoint that is not a hub.
        return endpoints.IsSingleAxisTopology() && endpoints.Count(x => !x.EndpointDevice.IsHub()) > 1;
    }

    private static bool CanGenerateMultiAxesTopology(this DriveCliqEndpoint[] endpoints)
    {
        // True when a multi-axis control unit exists alongside a converter or terminal module, or
        // when more than one control unit is present; the non-short-circuit | evaluates both
        // sides.
        return (endpoints.Any(x => x.EndpointDevice.IsMultiAxisControlUnit()) && endpoints.Any(x => x.EndpointDevice.IsConverter() || x.EndpointDevice.IsTerminalModule())) |
               (endpoints.Count(x => x.EndpointDevice.IsControlUnit()) > 1);
    }

    public static bool IsSingleAxisTopology(this IEnumerable<DriveCliqEndpoint>? endpoints)
    {
        if (endpoints is null)
        {
            return false;
        }

        // A null collection gives false instead of throwing.
        return endpoints.Any(x => x.EndpointDevice.IsSingleAxisControlUnit());
    }

    #endregion

    public static CombiSlotType? GetCombiSlotType(this DriveCliqEndpoint endpoint)
    {
        if (endpoint is null)
        {
            return null;
        }

        var axes = endpoint.GetAxes();
        if (axes is null)
        {
            return null;
        }

        // Null when the endpoint, its axes or an axis matching its group id is missing.
        return axes.FirstOrDefault(axis => axis.Id == endpoint.GroupingInfo?.GroupId)?.CombiSlotType;
    }

    public static IEnumerable<AxisEncoderInfo> GetAxisEncoderInfos(this IEnumerable<DriveCliqEndpoint>? endpoints)
    {
        if (endpoints is null)
        {
            return [];
        }

        // Keyed by group id so every encoder and DMS endpoint of one axis lands in a single
        // builder; endpoints without a group id are skipped.
        var dict = new Dictionary<string, AxisEncoderInfoBuilder>();
        foreach (var endpoint in endpoints)
        {
            if (!endpoint.IsMotorEncoder() && !endpoint.IsDms())
            {
                continue;
            }

            string? groupId = endpoint.GroupingInfo?.GroupId;
            if (string.IsNullOrEmpty(groupId))
            {
                continue;
            }

            if (dict.TryGetValue(groupId, out var builder))
            {
                builder.AddEncoder(endpoint);
            }
            else
            {
                var newBuilder = new AxisEncoderInfoBuilder();
                newBuilder.AddEncoder(endpoint);
                dict.Add(groupId, newBuilder);
            }
        }

        // Builds one AxisEncoderInfo per distinct group id and copies the results to an array, so
        // Build runs once per builder.
        return dict.Values.Select(x => x.Build()).ToArray();
    }
}
