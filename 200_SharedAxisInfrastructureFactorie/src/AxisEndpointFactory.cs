/*
 * Collects the DriveCliq endpoints belonging to one axis, found by axis id or device id. Motor
 * module, frequency converter, motor and cable endpoints come from their own factories. Each
 * endpoint is returned as a copy whose additional properties carry axis data. Most endpoints get a
 * single axis entry, while cable endpoints get a pair made of this axis and its connected axis, if
 * any.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.Axis.Infrastructure.Factories;

public sealed class AxisEndpointFactory
    : IAxisEndpointFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IMotorModuleEndpointFactory _motorModuleEndpointFactory;
    private readonly IMotorEndpointFactory _motorEndpointFactory;
    private readonly ICableEndpointFactory _cableEndpointFactory;
    private readonly IFreqConvEndpointFactory _freqConvEndpointFactory;
    private readonly IAxisDataForEndpointFactory _axisDataFactory;

    public AxisEndpointFactory(IReadOnlyProject project,
        IMotorModuleEndpointFactory motorModuleEndpointFactory,
        IMotorEndpointFactory motorEndpointFactory,
        ICableEndpointFactory cableEndpointFactory,
        IFreqConvEndpointFactory freqConvEndpointFactory,
        IAxisDataForEndpointFactory axisDataFactory)
    {
        _project = project;
        _motorModuleEndpointFactory = motorModuleEndpointFactory;
        _motorEndpointFactory = motorEndpointFactory;
        _cableEndpointFactory = cableEndpointFactory;
        _freqConvEndpointFactory = freqConvEndpointFactory;
        _axisDataFactory = axisDataFactory;
    }

    /// <summary>
    /// The id is tried first as an axis id, then as a device id belonging to an axis. No match
    /// gives an empty sequence.
    /// </summary>
    public IEnumerable<DriveCliqEndpoint> Create(string accessorId)
    {
        IReadOnlyAxis axis = _project.GetAxis(accessorId);
        axis ??= _project.GetAxisByDevice(accessorId);

        if (axis is null)
            return [];

        return CreateForAxis(axis);
    }

    private DriveCliqEndpoint[] CreateForAxis(IReadOnlyAxis axis)
    {
        // Fetched once and shared by every endpoint of this axis.
        AxisForDriveCliq axisData = _axisDataFactory.GetAxisDataForEndpoint(axis.Id);

        List<DriveCliqEndpoint> items = [];
        // The ?. hands a null id to the factory when the axis has no motor module, and likewise
        // for the frequency converter below.
        items.AddRange(_motorModuleEndpointFactory.Create(axis.GetMotorModule()?.Id));
        items.AddRange(_freqConvEndpointFactory.Create(axis.GetFrequencyConverter()?.Id));
        items.AddRange(_motorEndpointFactory.Create(axis.GetMotorDeviceId()));
        // Cable endpoints (encoder modules on the signal cables) are remembered to give them both axes' data.
        DriveCliqEndpoint[] cableEndpoints = _cableEndpointFactory.Create(axis.Id).ToArray();
        items.AddRange(cableEndpoints);

        // Each endpoint is copied with a with expression, so only the returned copies carry the
        // new properties. Contains uses the endpoint type's equality to decide which items are
        // cable endpoints.
        return
            items
                .Select(e => e with { AdditionalProps = GetAdditionalProps(e, axis, axisData, cableEndpoints.Contains(e)) })
                .ToArray();
    }

    /// <summary>
    /// Starts from a storage built on the endpoint's existing properties. It then adds axis data
    /// under Axes for cable endpoints and under Axis for all others.
    /// </summary>
    private PropertyStorage GetAdditionalProps(DriveCliqEndpoint endpoint, IReadOnlyAxis axis, AxisForDriveCliq axisData, bool isCableEndpoint)
    {
        PropertyStorage result = new PropertyStorage(endpoint.AdditionalProps);

        if (isCableEndpoint)
        {
            result.Add(EndpointProperties.Axes, CreateAxesData(axis, axisData));
        }
        else
        {
            result.Add(EndpointProperties.Axis, axisData);
        }

        return result;
    }

    /// <summary>
    /// Without a connected axis, only the master's data goes in. Otherwise, the connected axis's
    /// data is fetched through the same endpoint data factory.
    /// </summary>
    private AxesForDriveCliq CreateAxesData(IReadOnlyAxis masterAxis, AxisForDriveCliq masterAxisData)
    {
        string connectedAxisId = _project.GetConnectedAxisId(masterAxis);
        if (connectedAxisId is null)
        {
            return new AxesForDriveCliq(masterAxisData);
        }

        AxisForDriveCliq connectedAxisData = _axisDataFactory.GetAxisDataForEndpoint(connectedAxisId);
        return new AxesForDriveCliq(masterAxisData, connectedAxisData);
    }
}
