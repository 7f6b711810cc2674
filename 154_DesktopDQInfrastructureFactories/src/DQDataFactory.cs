/*
 * Answers 24 V questions about Sensor Module External (SME) devices wired over DRIVE-CLiQ, for DC
 * link, control electronics and motor-module consumers. Each query finds a connection that touches
 * an SME, decides which end is the SME and which is its partner, and turns the partner into a
 * result record. The CE and Momo queries take a control unit's adapter and endpoints, then
 * classify the partner of each requested SME.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Desktop.Common.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.DcLink24V;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.PowerSupply24V;
using Shared.CE.Infrastructure.Interfaces;
using Shared.DQ.DomainServices;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.Infrastructure.Factories;

public sealed partial class DQDataFactory : IDriveCliqForDcLink24VFactory, IDriveCliqForCeDataFactory, IDriveCliqForMomoDataFactory
{
    private readonly IReadOnlyProject _project;

    /// <summary>
    /// Supplies a control unit's endpoints; the CE and Momo queries search these for each SME's
    /// partner.
    /// </summary>
    private readonly IControlUnitEndpointFactory _cuEndpointFactory;

    public DQDataFactory(IReadOnlyProject project, IControlUnitEndpointFactory cuEndpointFactory)
    {
        _project = project;
        _cuEndpointFactory = cuEndpointFactory;
    }

    public ImmutableArray<SmeForDcLink24V> GetConnectedSensorModuleExternals(string[] axisIds)
    {
        // Whichever end reports IsSme is taken as the SME and the other end as its control unit.
        // If the motor end is not an SME, the module end is assumed to be. The name joins the
        // parent and endpoint names with " / ", and every hyphen is stripped from the order
        // number.
        return (from c in GetConnectedSensorModuleExternalConnections(axisIds)
            select new
            {
                sme = (c.MotorEndDevice.EndpointDevice.IsSme() ? c.MotorEndDevice : c.ModuleEndDevice),
                controlUnit = (c.MotorEndDevice.EndpointDevice.IsSme() ? c.ModuleEndDevice : c.MotorEndDevice)
            } into t
            select new SmeForDcLink24V
            {
                Id = t.sme.Id,
                Name = t.sme.ParentName + " / " + t.sme.EndpointName,
                OrderNumber = t.sme.OrderNumber.Replace("-", string.Empty),
                EndpointDeviceId = GetDeviceId(t.controlUnit).Base
            }).ToImmutableArray();
    }

    /// <summary>
    /// Maps an endpoint to its parent's graph id. A null endpoint and an unresolved parent id both
    /// give a default GraphId.
    /// </summary>
    private GraphId GetDeviceId(DriveCliqEndpoint? endpoint)
    {
        if (endpoint == null)
        {
            return new GraphId();
        }

        string text = _project.GetParentId(endpoint);
        if (text != null)
        {
            return new GraphId(text);
        }

        return new GraphId();
    }

    public IEnumerable<SmeConnectionInfoForCe24V> GetConnectedSensorModuleExternalsForCe(string controlUnitId, string[] smeIds)
    {
        // Because this is an iterator, these checks run only when enumeration starts; a null or
        // empty id, or a null list, yields an empty sequence.
        if (string.IsNullOrEmpty(controlUnitId) || smeIds == null)
        {
            yield break;
        }

        IReadOnlyDriveCliqAdapter? driveCliqAdapter = _project.GetDriveCliqAdapter(controlUnitId);
        if (driveCliqAdapter == null)
        {
            yield break;
        }

        DriveCliqEndpoint[] endpoints = _cuEndpointFactory.Create(controlUnitId).ToArray();
        DriveCliqConnection[] connections = driveCliqAdapter.GetDriveCliqConnections().ToArray();
        foreach (string smeId in smeIds)
        {
            DriveCliqConnection connection = connections.FirstOrDefault((DriveCliqConnection c) => c.HasEndpointWithId(smeId));
            if (connection == null)
            {
                continue;
            }

            // The target is the opposite end of the connection. For example, with module end "A"
            // and motor end "B", smeId "A" gives targetId "B" and smeId "B" gives "A".
            string? targetId = ((connection.ModuleEndDevice?.Id == smeId) ? connection.MotorEndDevice?.Id : connection.ModuleEndDevice?.Id);
            DriveCliqEndpoint targetEndpoint = endpoints.FirstOrDefault((DriveCliqEndpoint e) => e.Id == targetId);
            if (targetEndpoint != null)
            {
                // Control units, terminal modules and hubs each get their own type, and any other
                // device is reported as Other. An SME whose partner is not among the control
                // unit's endpoints yields nothing.
                EndpointTypeForCe24V endpointType = targetEndpoint.EndpointDevice.GetDeviceType() switch
                {
                    EndpointDeviceType.ControlUnit => EndpointTypeForCe24V.ControlUnit,
                    EndpointDeviceType.TerminalModule => EndpointTypeForCe24V.TerminalModule,
                    EndpointDeviceType.Hub => EndpointTypeForCe24V.Hub,
                    _ => EndpointTypeForCe24V.Other
                };
                yield return new SmeConnectionInfoForCe24V(smeId, targetId, endpointType);
            }
        }
    }

    public IEnumerable<SmeConnectionInfoForMomo24V> GetConnectedSensorModuleExternalsForMomo(string momoId, string axisId, string[] smeIds)
    {
        if (string.IsNullOrEmpty(momoId) || string.IsNullOrEmpty(axisId) || smeIds == null)
        {
            yield break;
        }

        // The control unit is found through the axis assignment. A missing axis, or an unassigned
        // or unknown control unit, leaves the adapter null and ends the sequence.
        string? assignedControlUnitId = _project.GetAxis(axisId)?.GetAssignedControlUnitId();
        IReadOnlyDriveCliqAdapter? driveCliqAdapter = _project.ControlElectronics.GetControlUnit(assignedControlUnitId)?.DriveCliq;
        if (driveCliqAdapter == null)
        {
            yield break;
        }

        DriveCliqEndpoint[] endpoints = _cuEndpointFactory.Create(assignedControlUnitId).ToArray();
        DriveCliqConnection[] connections = driveCliqAdapter.GetDriveCliqConnections().ToArray();
        foreach (string smeId in smeIds)
        {
            DriveCliqConnection connection = connections.FirstOrDefault((DriveCliqConnection c) => c.HasEndpointWithId(smeId));
            if (connection == null)
            {
                continue;
            }

            string? targetId = ((connection.ModuleEndDevice?.Id == smeId) ? connection.MotorEndDevice?.Id : connection.ModuleEndDevice?.Id);
            DriveCliqEndpoint targetEndpoint = endpoints.FirstOrDefault((DriveCliqEndpoint e) => e.Id == targetId);
            // Only SMEs plugged into a motor endpoint are reported, and each is tagged Other.
            if (targetEndpoint != null && targetEndpoint.EndpointDevice.GetDeviceType() == EndpointDeviceType.Motor)
            {
                yield return new SmeConnectionInfoForMomo24V(smeId, targetId, EndpointTypeForMomo24V.Other);
            }
        }
    }
}
