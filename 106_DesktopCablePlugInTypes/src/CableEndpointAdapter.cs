/*
 * Turns an axis group's cable configuration into the DriveCliq endpoints that the base adapter
 * works with. GetEndpoints finds the axis in the project by the group's id, gets its cable, and
 * asks four builders for one endpoint each, in a fixed order: motor encoder, temperature, DMS1,
 * DMS2. Each builder finds the group's container of its own type, reads that connection's type and
 * sensor-module article from the cable, and passes them to CreateDqEndpoint. CreateDqEndpoint
 * names the endpoint, picks its device and marks it Complete or Partial by whether any ports were
 * derived.
 */
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Desktop.Cable.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Cable.PlugIn.Types;

/// <summary>
/// Cable DriveCliq endpoint adapter
/// </summary>
public sealed class CableEndpointAdapter : DriveCliqEndpointAdapterBase<IReadOnlyExtensibleGroup>, ICableEndpointAdapter
{
    /// <summary>
    /// Used only to find the axis that belongs to the group passed to GetEndpoints.
    /// </summary>
    private readonly IProject _project;

    /// <summary>Initializes a new instance of the <see cref="CableEndpointAdapter"/> class.</summary>
    /// <param name="project">The parent project</param>
    public CableEndpointAdapter(IProject project)
    {
        _project = project;
    }

    /// <inheritdoc />
    protected override IEnumerable<DriveCliqEndpoint> GetEndpoints(IReadOnlyExtensibleGroup accessor)
    {
        // This is an iterator, so nothing here runs until the result is enumerated, and each new
        // enumeration queries the project again. A null accessor passes a null id on to GetAxis.
        IAxis? axis = _project.GetAxis(accessor?.Id);

        // When no axis is found, a null cable is passed on and the builder returns null, so that
        // point yields nothing. GetCable is called once for each of the four points.
        DriveCliqEndpoint? signalConnection = CreateEndpoint4SignalConnection(accessor, axis?.GetCable());
        if (signalConnection is not null)
        {
            yield return signalConnection;
        }

        // The temperature point is yielded second, so output order stays stable whatever subset of
        // points exists.
        DriveCliqEndpoint? tempConnection = CreateEndpoint4TempConnection(accessor, axis?.GetCable());
        if (tempConnection is not null)
        {
            yield return tempConnection;
        }

        // The two direct measuring systems come last, DMS1 before DMS2.
        DriveCliqEndpoint? dms1 = CreateEndpoint4Dms1(accessor, axis?.GetCable());
        if (dms1 is not null)
        {
            yield return dms1;
        }

        DriveCliqEndpoint? dms2 = CreateEndpoint4Dms2(accessor, axis?.GetCable());
        if (dms2 is not null)
        {
            yield return dms2;
        }
    }

    /// <summary>
    /// Endpoint for the motor encoder. It needs a non-null axis and cable and a container of type
    /// "SignalConnection"; otherwise it returns null. The order number comes from the first SensorModule
    /// article, if any.
    /// </summary>
    internal DriveCliqEndpoint? CreateEndpoint4SignalConnection(IReadOnlyExtensibleGroup axis, IReadOnlyCable cable)
    {
        if (axis is null)
        {
            return null;
        }

        if (cable is null)
        {
            return null;
        }

        // If the group has several containers of this type, only the first is used, and its id
        // becomes the endpoint id.
        IReadOnlyArticleContainer? articleContainer = axis.GetContainers()
                                                          .FirstOrDefault(x => x.ContainerType == "SignalConnection");
        if (articleContainer is null)
        {
            return null;
        }

        SignalConnectionType signalConnType = cable.GetSignalConnectionType();
        bool usesSecondSmxSlot = cable.GetSignalUseSecondSmxSlot();

        CableArticleInformation? dqBox = cable.GetSignalConnectionArticles()
                                              .FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.SensorModule);

        // The prefix is the translated motor-encoder text. If SizerGlobalization is null the
        // prefix is null, and the interpolated name then starts with the " - " separator.
        string namePrefix = SizerGlobalization?.GetTranslatedText("ID_MotorEncoder", true);
        // An empty port array is passed, so a motor-encoder endpoint, when one is built, is always
        // marked Partial.
        return CreateDqEndpoint(axis, articleContainer.Id, signalConnType, usesSecondSmxSlot, dqBox?.OrderNumber, namePrefix, Array.Empty<DriveCliqPort>(), DriveCliqEncoderType.MotorEncoder, "Motor encoder");
    }

    /// <summary>
    /// Temperature endpoint: it needs the same non-null group, cable and matching container as the
    /// motor encoder, but it never uses the second SMx slot. Its name prefix is the group's own
    /// name and it gets no ports, so when built it is always Partial.
    /// </summary>
    internal static DriveCliqEndpoint? CreateEndpoint4TempConnection(IReadOnlyExtensibleGroup axis, IReadOnlyCable cable)
    {
        if (axis is null)
        {
            return null;
        }

        if (cable is null)
        {
            return null;
        }

        IReadOnlyArticleContainer? articleContainer = axis.GetContainers()
                                                          .FirstOrDefault(x => x.ContainerType == "TemperatureConnection");
        if (articleContainer is null)
        {
            return null;
        }

        SignalConnectionType signalConnType = cable.GetTemperatureConnectionType();
        // The order number comes from the first SensorModule article on the temperature
        // connection, and it stays null when there is none.
        CableArticleInformation? dqBox = cable.GetTemperatureConnectionArticles()
                                              .FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.SensorModule);

        return CreateDqEndpoint(axis, articleContainer.Id, signalConnType, false, dqBox?.OrderNumber, axis.GetName(), Array.Empty<DriveCliqPort>(), DriveCliqEncoderType.Temperature, "Temperature");
    }

    /// <summary>
    /// First direct measuring system. Unlike the encoder and temperature points, its ports are
    /// derived from the cable, so it can be Complete.
    /// </summary>
    internal static DriveCliqEndpoint? CreateEndpoint4Dms1(IReadOnlyExtensibleGroup axis, IReadOnlyCable cable)
    {
        if (axis is null)
        {
            return null;
        }

        if (cable is null)
        {
            return null;
        }

        IReadOnlyArticleContainer? articleContainer = axis.GetContainers()
                                                          .FirstOrDefault(x => x.ContainerType == "FirstMachineEncoderConnection");
        if (articleContainer is null)
        {
            return null;
        }

        CableArticleInformation? dqBox = cable.GetDms1ConnectionArticles()
                                              .FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.SensorModule);

        SignalConnectionType signalConnType = cable.GetDms1ConnectionType();
        ConnectorType connectorType = cable.GetDms1ConnectorType();
        bool usesSecondSmxSlot = cable.GetDms1UseSecondSmxSlot();

        // For example, DRIVE_CLIQ with the second slot gives one port, X500_2. Any type other than
        // SIG_DQ or DRIVE_CLIQ gives none, and the endpoint becomes Partial.
        DriveCliqPort[] ports = GetPorts(signalConnType, usesSecondSmxSlot, connectorType).ToArray();

        return CreateDqEndpoint(axis, articleContainer.Id, signalConnType, usesSecondSmxSlot, dqBox?.OrderNumber, "DMS1", ports, DriveCliqEncoderType.DirectMeasuringSystem1, "DMS1");
    }

    /// <summary>
    /// Second direct measuring system. It mirrors DMS1 but reads the cable's DMS2 settings and the
    /// SecondMachineEncoderConnection container.
    /// </summary>
    internal static DriveCliqEndpoint? CreateEndpoint4Dms2(IReadOnlyExtensibleGroup axis, IReadOnlyCable cable)
    {
        if (axis is null)
        {
            return null;
        }

        if (cable is null)
        {
            return null;
        }

        IReadOnlyArticleContainer? articleContainer = axis.GetContainers()
                                                          .FirstOrDefault(x => x.ContainerType == "SecondMachineEncoderConnection");
        if (articleContainer is null)
        {
            return null;
        }

        CableArticleInformation? dqBox = cable.GetDms2ConnectionArticles()
                                              .FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.SensorModule);

        SignalConnectionType signalConnType = cable.GetDms2ConnectionType();
        ConnectorType connectorType = cable.GetDms2ConnectorType();
        bool usesSecondSmxSlot = cable.GetDms2UseSecondSmxSlot();

        // The same port mapping as DMS1, fed with the DMS2 connection type, slot flag and
        // connector.
        DriveCliqPort[] ports = GetPorts(signalConnType, usesSecondSmxSlot, connectorType).ToArray();

        return CreateDqEndpoint(axis, articleContainer.Id, signalConnType, usesSecondSmxSlot, dqBox?.OrderNumber, "DMS2", ports, DriveCliqEncoderType.DirectMeasuringSystem2, "DMS2");
    }

    /// <summary>
    /// Maps a signal connection type to its cabinet ports. SIG_DQ yields X500 with
    /// the cable's own connector. DRIVE_CLIQ yields X500_2 when the second slot is used and
    /// X500_1 otherwise, always with an Ext connector. Any other type yields an empty list,
    /// and that marks the endpoint Partial.
    /// </summary>
    private static IEnumerable<DriveCliqPort> GetPorts(SignalConnectionType signalConnType, bool usesSecondSlot, ConnectorType connectorType)
    {
        // A new list is built on every call, so callers can turn it into their own array.
        List<DriveCliqPort> ports = new List<DriveCliqPort>();
        if (signalConnType == SignalConnectionType.SIG_DQ)
        {
            // Only the SIG_DQ case carries the cable's connector type through. The DRIVE_CLIQ
            // branch ignores that parameter.
            ports.Add(new DriveCliqPort(Port.X500, connectorType.ToDriveCliqConnector(), Speed.Megabit));
        }
        else if (signalConnType == SignalConnectionType.DRIVE_CLIQ)
        {
            ports.Add(new DriveCliqPort(usesSecondSlot ? Port.X500_2 : Port.X500_1, DriveCliqConnector.Ext, Speed.Megabit));
        }

        return ports;
    }

    /// <summary>
    /// Builds one endpoint. It returns null when the container id is null or empty, or when the
    /// connection type maps to EndpointDevice.None. In those cases the caller yields nothing for
    /// this point.
    /// </summary>
    private static DriveCliqEndpoint? CreateDqEndpoint(IReadOnlyGroup axis, string id, SignalConnectionType connType, bool usesSecondSlot, string? orderNumber, string namePrefix, DriveCliqPort[] ports, DriveCliqEncoderType encoderType, string id4PredefinedConnection)
    {
        // A null or empty id means the container is unusable, so no endpoint is built even if the
        // device would be valid.
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }

        // The device comes from the connection type alone, and a type with no device suppresses
        // the whole endpoint.
        EndpointDevice endpointDevice = connType.GetEndpointDevice();
        if (endpointDevice == EndpointDevice.None)
        {
            return null;
        }

        // For example, prefix "DMS1" gives "DMS1 - " followed by the SMx name for the connection
        // type and slot. That name is also the last part of the project path.
        string endpointName = $"{namePrefix} - {connType.GetSmxName(usesSecondSlot)}";
        string endpointPath = ProjectPathHelper.GetProjectPathAsString(axis, endpointName);
        string parentName = axis.GetName();

        // Endpoints are grouped by the axis id. State is Complete only when at least one port was
        // derived. The extra properties carry the encoder type and the key for predefined
        // connections, for example "DMS2".
        return new DriveCliqEndpoint
        {
            Id = id,
            EndpointName = endpointName,
            ParentName = parentName,
            FullName = endpointPath,
            EndpointDevice = endpointDevice,
            OrderNumber = orderNumber,
            GroupingInfo = new EndpointGroupingInfo(axis.Id, EndpointGroupType.Axis),
            Ports = ports,
            IsCabinetInternal = connType.IsCabinetInternal(),
            State = ports.Length == 0 ? EndpointState.Partial : EndpointState.Complete,
            AdditionalProps = new PropertyStorage
            {
                { EndpointProperties.EncoderType, encoderType },
                { EndpointProperties.Id4PredefinedConnections, id4PredefinedConnection },
            },
        };
    }
}
