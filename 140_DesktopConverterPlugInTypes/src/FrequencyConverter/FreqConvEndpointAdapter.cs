/*
 * Builds the endpoint records that a frequency converter device contributes, in two parts that
 * GetEndpoints concatenates. The first part yields one endpoint per option article of the device's
 * "Inverter" container, and only when that container's HasConfiguredCuaAdapter flag is true. The
 * second part yields one endpoint per "DqParticipant" container with a non-empty id. For the ids
 * SMC30_1 and SMC30_2, the name and encoder type come from the axis cable's three flags via a
 * lookup table. Both parts build names from the same project path and group endpoints by the
 * device's group as an axis.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Converter.PlugIn.Types.FrequencyConverter;

/// <summary>
/// Create endpoints for an <see cref="Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyConverter"/>.
/// </summary>
public sealed class FreqConvEndpointAdapter : DriveCliqEndpointAdapterBase<IReadOnlyDevice>, IFreqConvEndpointAdapter
{
    /// <summary>
    /// Selects the prefix that GetCabinetOptionSmcUsage puts in front of a cabinet option module's
    /// id.
    /// </summary>
    private enum SmcUsage
    {
        Unused,
        MotorEncoder,
        Dms1,
        Dms2,
    }

    /// <summary>
    /// Gets the current project.
    /// </summary>
    public IProject Project { get; }

    /// <summary>
    /// Gets the globalization interface to get translated texts.
    /// </summary>
    public ISizerGlobalization Globalization { get; }

    /// <summary>
    /// Keyed by the cable's signal, DMS1 and DMS2 flags. The first pair of each value applies to
    /// SMC30_1 and the second pair to SMC30_2. For example, (false, false, true) gives SMC30_1 the
    /// type SMC30 with usage Unused, and gives SMC30_2 the type SMC30 with usage Dms2.
    /// </summary>
    private readonly Dictionary<(bool signalConnectionUsesCabinetOptionSmc,
        bool dms1ConnectionUsesCabinetOptionSmc,
        bool dms2ConnectionUsesCabinetOptionSmc),
        (DriveCliqEncoderType motorEncoderType, SmcUsage motorEncoderSmcUsage,
        DriveCliqEncoderType encoderDms1Type, SmcUsage encoderDms1SmcUsage)> _signalConnection2ConverterOptionSmcMapping = new()
        {
            {(false, false, false), (DriveCliqEncoderType.SMC20, SmcUsage.Unused, DriveCliqEncoderType.SMC30, SmcUsage.Unused)},
            {(true, false, false), (DriveCliqEncoderType.MotorEncoder, SmcUsage.MotorEncoder, DriveCliqEncoderType.SMC20, SmcUsage.Unused) },
            {(false, true, false), (DriveCliqEncoderType.SMC20, SmcUsage.Dms1, DriveCliqEncoderType.SMC30, SmcUsage.Unused)},
            {(false, false, true), (DriveCliqEncoderType.SMC30, SmcUsage.Unused, DriveCliqEncoderType.SMC30, SmcUsage.Dms2)},
            {(true, true, false), (DriveCliqEncoderType.MotorEncoder, SmcUsage.MotorEncoder, DriveCliqEncoderType.SMC20, SmcUsage.Dms1)},
            {(true, false, true), (DriveCliqEncoderType.MotorEncoder, SmcUsage.MotorEncoder, DriveCliqEncoderType.SMC30, SmcUsage.Dms2)},
            {(false, true, true), (DriveCliqEncoderType.SMC20, SmcUsage.Dms1, DriveCliqEncoderType.SMC30, SmcUsage.Dms2)},
            {(true, true, true), (DriveCliqEncoderType.MotorEncoder, SmcUsage.MotorEncoder, DriveCliqEncoderType.SMC20, SmcUsage.Dms1)}
        };

    /// <summary>
    /// Initializes a new instance of <see cref="FreqConvEndpointAdapter"/>.
    /// </summary>
    /// <param name="project">The current project.</param>
    /// <param name="globalization">The globalization interface.</param>
    public FreqConvEndpointAdapter(IProject project, ISizerGlobalization globalization)
    {
        // Project is queried for axis, converter and cable on every participant, and Globalization
        // supplies the translated parts of option module names.
        Project = project;
        Globalization = globalization;
    }

    /// <inheritdoc/>
    protected override IEnumerable<DriveCliqEndpoint> GetEndpoints(IReadOnlyDevice accessor)
    {
        // CUA endpoints come first in the result. The CUA part is a deferred Select, so its
        // articles are read only when the caller enumerates.
        return CreateCuaEndpoints(accessor)
               .Concat(CreateEndpointsForOtherParticipants(accessor));
    }

    /// <summary>
    /// Creates endpoints for CUA and related participants.
    /// </summary>
    /// <param name="freqConv">The frequency converter.</param>
    /// <returns>The collection of endpoints.</returns>
    private static IEnumerable<DriveCliqEndpoint> CreateCuaEndpoints(IReadOnlyDevice freqConv)
    {
        // Only the first container typed "Inverter" is consulted, even if the device has several.
        var primaryContainer = freqConv.GetContainers().FirstOrDefault(x => x.ContainerType == "Inverter");

        bool? hasCua = primaryContainer.RestoreBool("HasConfiguredCuaAdapter");
        // A missing stored value (null) and an explicit false both mean no CUA endpoints.
        if (hasCua is not true)
        {
            return [];
        }

        // The path is the device's group path followed by the device name, and path[^2] below
        // needs at least two segments.
        var path = ProjectPathHelper.GetProjectPath(freqConv.GetGroup(), [freqConv.GetName()]);

        // Every option article yields its own endpoint. All of them share the container Id and
        // name and differ only in OrderNumber, so two option articles give two endpoints with the
        // same Id.
        return primaryContainer.GetArticles().Where(article => article.GetArticleType() == ArticleType.Option)
            .Select(article => new DriveCliqEndpoint
            {
                Id = primaryContainer.Id,
                EndpointName = path[^1],
                ParentName = path[^2],
                FullName = string.Join(" > ", path),
                EndpointDevice = EndpointDevice.UnspecifiedSingleAxisParticipant,
                OrderNumber = article.Mlfb,
                GroupingInfo = new(freqConv.GetGroup().Id, EndpointGroupType.Axis),
                State = EndpointState.Partial
            });
    }

    /// <summary>
    /// Builds a display name as prefix, id and the translated cabinet option text. For example,
    /// Dms1 with "SMC30_2" gives "DMS1 - SMC30_2 " followed by that text. Unused puts the
    /// translated unused text and a space before the id.
    /// </summary>
    private string GetCabinetOptionSmcUsage(string id, SmcUsage smcUsage)
    {
        var text = smcUsage switch
        {
            SmcUsage.Unused => $"UNSD - {Globalization.GetTranslatedText("Sizer_ID_Unused", true)} ",
            SmcUsage.MotorEncoder => $"{Globalization.GetTranslatedText("ID_MotorEncoder", true)} - ",
            SmcUsage.Dms1 => "DMS1 - ",
            SmcUsage.Dms2 => "DMS2 - ",
            _ => string.Empty

        };

        return $"{text}{id} {Globalization.GetTranslatedText("Sizer_ID_CabinetOption", true)}";
    }

    private IEnumerable<DriveCliqEndpoint> CreateEndpointsForOtherParticipants(IReadOnlyDevice freqConv)
    {
        // Unlike the CUA part, this list is filled eagerly, so every project lookup runs before
        // the method returns.
        var endpoints = new List<DriveCliqEndpoint>();

        if (freqConv is null)
        {
            return endpoints;
        }

        // Every container of this type is a candidate, and each yields at most one endpoint.
        var dqParticipantContainer = freqConv.GetContainers().Where(x => x.ContainerType == "DqParticipant");
        var path = ProjectPathHelper.GetProjectPath(freqConv.GetGroup(), [freqConv.GetName()]);
        foreach (IReadOnlyArticleContainer container in dqParticipantContainer)
        {
            var id = container.RestoreString("DqParticipantId");
            // Containers without a stored participant id are skipped silently.
            if (!string.IsNullOrEmpty(id))
            {
                // When no axis or converter is found, the order number falls back to an empty
                // string and the series id stays null. Both are still written into the properties.
                var orderNumber = Project.GetAxisByDevice(freqConv.Id)?.GetConverter()?.GetSelectedBaseTypeOrderNumber() ?? string.Empty;
                var converter = Project.GetAxisByDevice(freqConv.Id)?.GetConverter();
                var seriesId = converter?.GetSelectedBaseTypeSeriesId();
                var encoderType = DriveCliqEncoderType.None;
                var endpointName = id;
                bool isValid = true;

                // Only the two cabinet-option encoder modules get usage-dependent names and
                // encoder types. Every other participant keeps its id as its name and is reported
                // with type None.
                if (id is "SMC30_1" or "SMC30_2")
                {
                    endpointName = id;
                    // Without a cable, every flag is false, which selects the (false, false,
                    // false) row.
                    var cable = Project.GetAxisByDevice(freqConv.Id)?.GetCable();

                    bool signalUsesCabinetOptionSmc = cable?.SignalConnectionUsesCabinetOptionSmc() ?? false;
                    bool dms1UsesCabinetOptionSmc = cable?.Dms1ConnectionUsesCabinetOptionSmc() ?? false;
                    bool dms2UsesCabinetOptionSmc = cable?.Dms2ConnectionUsesCabinetOptionSmc() ?? false;

                    // The lookup key is the three cable flags, and all eight combinations are
                    // present, so this lookup always succeeds. It stays guarded so that a removed
                    // entry leaves the encoder type None and drops the endpoint.
                    if (_signalConnection2ConverterOptionSmcMapping.TryGetValue(
                            (signalUsesCabinetOptionSmc, dms1UsesCabinetOptionSmc, dms2UsesCabinetOptionSmc),
                            out var canConfigureCabinetOptionSmcs))
                    {
                        // Example: with flags (true, false, true), SMC30_1 becomes MotorEncoder
                        // and SMC30_2 becomes SMC30.
                        encoderType = id == "SMC30_1" ? canConfigureCabinetOptionSmcs.motorEncoderType : canConfigureCabinetOptionSmcs.encoderDms1Type;

                        // With the same flags, SMC30_1 is named with the motor encoder prefix and
                        // SMC30_2 with "DMS2 - ".
                        endpointName = GetCabinetOptionSmcUsage(id,
                            id == "SMC30_1" ? canConfigureCabinetOptionSmcs.motorEncoderSmcUsage : canConfigureCabinetOptionSmcs.encoderDms1SmcUsage);
                        // An option SMC counts as valid only when it gets a recognized encoder
                        // type. A None type suppresses the endpoint entirely.
                        isValid = encoderType != DriveCliqEncoderType.None;
                    }
                }

                // Participants other than the two option modules reach this point with isValid
                // still true and type None, so they are always emitted.
                if (isValid)
                {
                    // Appending the endpoint name makes ParentName the last segment of the device
                    // path, which is normally the device name.
                    var otherEndpointPath = path.Concat([endpointName]).ToArray();
                    // The raw id is stored under both id keys even when EndpointName was replaced
                    // by a usage-dependent name, so consumers can match on the id instead of the
                    // display name.
                    endpoints.Add(new()
                    {
                        Id = container.Id,
                        EndpointName = endpointName,
                        ParentName = otherEndpointPath[^2],
                        FullName = string.Join(" > ", otherEndpointPath),
                        EndpointDevice = EndpointDevice.UnspecifiedSingleAxisParticipant,
                        GroupingInfo = new(freqConv.GetGroup().Id, EndpointGroupType.Axis),
                        State = EndpointState.Partial,
                        AdditionalProps = new PropertyStorage
                        {
                            { EndpointProperties.ConverterOrderNumber, orderNumber },
                            { EndpointProperties.ConverterSeriesId, seriesId },
                            { EndpointProperties.EncoderType, encoderType },
                            { EndpointProperties.Id4PredefinedConnections, id },
                            { EndpointProperties.SingleAxisParticipantId, id },
                        }
                    });
                }
            }
        }

        // A device without qualifying participants returns an empty list, not null.
        return endpoints;
    }
}
