/*
 * Collects the DRIVE-CLiQ endpoints belonging to a control unit. Its own endpoint comes first,
 * enriched with CPU type and primary order number, followed by those of its line modules, axes,
 * terminal modules and hubs. For NX-module units, the other NX modules under the same parent are
 * added too. Line module, axis and hub endpoints come from their own factories, while unit and
 * terminal module endpoints come from adapters. Entries that resolve to no endpoint travel as null
 * and are removed at the end.
 */
using Shared.Common.DomainModel.Commons;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.CE.Infrastructure.Factories;

public sealed class ControlUnitEndpointFactory :
    IControlUnitEndpointFactory,
    IDriveCliqEndpointFactory
{
    private readonly IControlUnitEndpointAdapter _cuEndpointAdapter;
    private readonly ITerminalModuleEndpointAdapter _tmEndpointAdapter;
    private readonly ILineModuleEndpointFactory _lmEndpointFactory;
    private readonly IAxisEndpointFactory _axisEndpointFactory;
    private readonly IHubEndpointFactory _hubEndpointFactory;
    private readonly IReadOnlyProject _project;
    private readonly IControlUnitConfigFactory _controlUnitConfigFactory;

    public ControlUnitEndpointFactory(
        IControlUnitEndpointAdapter cuEndpointAdapter,
        ITerminalModuleEndpointAdapter tmEndpointAdapter,
        ILineModuleEndpointFactory lmEndpointFactory,
        IAxisEndpointFactory axisEndpointFactory,
        IHubEndpointFactory hubEndpointFactory,
        IReadOnlyProject project,
        IControlUnitConfigFactory controlUnitConfigFactory)
    {
        _cuEndpointAdapter = cuEndpointAdapter;
        _tmEndpointAdapter = tmEndpointAdapter;
        _lmEndpointFactory = lmEndpointFactory;
        _axisEndpointFactory = axisEndpointFactory;
        _hubEndpointFactory = hubEndpointFactory;
        _project = project;
        _controlUnitConfigFactory = controlUnitConfigFactory;
    }

    /// <summary>
    /// An unknown accessor id gives an empty sequence instead of an exception.
    /// </summary>
    public IEnumerable<DriveCliqEndpoint> Create(string accessorId)
    {
        if (_project.ControlElectronics.GetControlUnit(accessorId) is not { } cu)
        {
            return Array.Empty<DriveCliqEndpoint>();
        }

        var endpoints = new List<DriveCliqEndpoint?>
        {
            GetControlUnitEndpoint(cu),
        };

        endpoints.AddRange(GetAssignedLineModuleEndpoints(cu));
        endpoints.AddRange(GetAssignedAxisEndpoints(cu));
        endpoints.AddRange(GetTerminalModuleEndpoints(cu.Id));
        endpoints.AddRange(GetHubEndpoints(cu.Id));
        // result is the same list, not a copy, so the NX endpoints are appended to it.
        var result = endpoints;
        // When the unit is itself an NxModule, the other NX modules under the same parent are added
        // as well; its own endpoint is listed only once.
        if (cu.GetControlUnitType().IsNxModule())
        {
            result.AddRange(GetNxModuleEndpoints(cu));
        }

        //Remove null-entrys
        return result.OfType<DriveCliqEndpoint>();
    }

    /// <summary>
    /// Takes the adapter's single endpoint for the unit and returns a copy with CpuType and
    /// PrimaryOrderNumber added to a new property storage built from the existing properties. No
    /// endpoint gives null, and SingleOrDefault throws when the adapter returns more than one. A
    /// null primary order number is stored as an empty string.
    /// </summary>
    private DriveCliqEndpoint? GetControlUnitEndpoint(IReadonlyControlUnitAdapter cu)
    {
        if (_cuEndpointAdapter.GetEndpoints(cu.Id).SingleOrDefault() is not { } endpoint)
        {
            return null;
        }

        // GetOrderNumbers throws when the unit cannot be resolved as an
        // IReadonlyControlUnitAdapter.
        var configNumbers = _controlUnitConfigFactory.GetOrderNumbers(cu.Id);

        return endpoint with
        {
            AdditionalProps = new PropertyStorage(endpoint.AdditionalProps)
            {
                {
                    EndpointProperties.CpuType, GetCpuType(cu)
                },
                {
                    EndpointProperties.PrimaryOrderNumber, configNumbers.PrimaryOrderNumber ?? string.Empty
                }
            }
        };
    }

    /// <summary>
    /// Each line module item id can yield several endpoints; SelectMany flattens them in container
    /// order.
    /// </summary>
    private IEnumerable<DriveCliqEndpoint> GetAssignedLineModuleEndpoints(IReadonlyControlUnitAdapter cuAdapter) =>
        cuAdapter.GetLineModulePropertyContainers()
            .SelectMany(lm => _lmEndpointFactory.Create(lm.ItemId));

    /// <summary>
    /// Axis endpoints are flattened the same way, in the order the unit lists its axes.
    /// </summary>
    private IEnumerable<DriveCliqEndpoint> GetAssignedAxisEndpoints(IReadonlyControlUnitAdapter cuAdapter) =>
        cuAdapter.GetAxisPropertyContainers()
            .SelectMany(axis => _axisEndpointFactory.Create(axis.ItemId));

    private IEnumerable<DriveCliqEndpoint> GetTerminalModuleEndpoints(string cuId) =>
        _tmEndpointAdapter.GetEndpoints(cuId);

    private IEnumerable<DriveCliqEndpoint> GetHubEndpoints(string cuId) =>
        _hubEndpointFactory.Create(cuId);

    /// <summary>
    /// Returns an empty sequence when the parent's CPU allows no NX modules, that is a maximum of
    /// zero or less. The result is lazy and is evaluated only when Create appends it.
    /// </summary>
    private IEnumerable<DriveCliqEndpoint?> GetNxModuleEndpoints(IReadonlyControlUnitAdapter cuAdapter)
    {
        var endpoints = Array.Empty<DriveCliqEndpoint?>().AsEnumerable();

        var columnUnit = _project.ControlElectronics.GetControlElectronics(cuAdapter.ParentId);
        var maxNx = _project.ControlElectronics.GetMaxNxModules(columnUnit.GetAssignedCPUId());

        if (maxNx > 0)
        {
            // Includes every other NxModule-type unit under the same parent, and null entries for
            // those without an endpoint; Create filters the nulls out.
            endpoints = _project.ControlElectronics
                .GetControlUnits(cuAdapter.ParentId)
                .Where(cu => cu.GetControlUnitType().IsNxModule() && cu.Id != cuAdapter.Id)
                .Select(GetControlUnitEndpoint);
        }

        return endpoints;
    }

    /// <summary>
    /// Falls back to CpuType.None when the unit has no parent id, the parent is missing or has no
    /// assigned CPU, or no CPU data exists for that id.
    /// </summary>
    private CpuType GetCpuType(IReadonlyControlUnitAdapter controlUnit)
    {
        if (string.IsNullOrEmpty(controlUnit.ParentId))
        {
            return CpuType.None;
        }

        var cpuId = _project.ControlElectronics.GetControlElectronics(controlUnit.ParentId)?.GetAssignedCPUId();

        if (string.IsNullOrEmpty(cpuId))
        {
            return CpuType.None;
        }

        return _project.ControlElectronics.GetCentralProcessingUnitData(cpuId)?.CpuType ?? CpuType.None;
    }
}
