/*
 * Checks that the control unit endpoint factory, asked for one NX module, returns that module's
 * own endpoint once, followed by the other NX modules of its group. Every module reports no line
 * modules or axes, and all other endpoint sources are empty, so only control-unit endpoints can
 * appear.
 */
using System;
using System.Linq;
using Shared.CE.DomainModel;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.ConfigurationEngineInterface;
using Xunit;

namespace Desktop.UI.Frontend.Tests;

public class ControlUnitEndpointFactoryTests
{
    /// <summary>
    /// An NX15 unit under the parent id group, with no line module or axis containers.
    /// </summary>
    private static IControlUnitAdapter NxModule(string id) => Fake<IControlUnitAdapter>.Of((name, _) => name switch
    {
        "get_Id" => id,
        "get_ParentId" => "group",
        "GetControlUnitType" => ControlUnitType.NX15,
        "GetLineModulePropertyContainers" => Array.Empty<LineModulePropertyContainer>(),
        "GetAxisPropertyContainers" => Array.Empty<AxisPropertyContainer>(),
        _ => null,
    });

    [Fact]
    public void An_nx_module_lists_its_own_endpoint_once_beside_the_other_nx_modules_of_its_group()
    {
        var units = new[] { NxModule("nx1"), NxModule("nx2") };
        var group = Fake<IControlElectronicsGroup>.Of((name, _) => name == "GetAssignedCPUId" ? "cpu" : null);
        // GetControlUnit finds the unit whose id equals the requested id, and the group reports 4
        // as its NX module maximum.
        var controlElectronics = Fake<IControlElectronicsAdapter>.Of((name, args) => name switch
        {
            "GetControlUnit" => units.Single(u => u.Id == (string)args[0]),
            "GetControlUnits" => units,
            "GetControlElectronics" => group,
            "GetMaxNxModules" => (int?)4,
            _ => null,
        });
        var noEndpoints = Array.Empty<DriveCliqEndpoint>();
        // Each control unit's endpoint source returns one endpoint carrying the requested id, so
        // the ids in the result name the units they came from.
        var factory = new ControlUnitEndpointFactory(
            Fake<IControlUnitEndpointAdapter>.Of((name, args) => name == "GetEndpoints" ? new[] { new DriveCliqEndpoint { Id = (string)args[0] } } : null),
            Fake<ITerminalModuleEndpointAdapter>.Of((name, _) => name == "GetEndpoints" ? noEndpoints : null),
            Fake<ILineModuleEndpointFactory>.Of((name, _) => name == "Create" ? noEndpoints : null),
            Fake<IAxisEndpointFactory>.Of((name, _) => name == "Create" ? noEndpoints : null),
            Fake<IHubEndpointFactory>.Of((name, _) => name == "Create" ? noEndpoints : null),
            Fake<IReadOnlyProject>.Of((name, _) => name == "get_ControlElectronics" ? controlElectronics : null),
            Fake<IControlUnitConfigFactory>.Of((name, _) => name == "GetOrderNumbers" ? Fake<IOrderNumbers>.Of() : null));

        // nx1 must appear once, not twice, followed by nx2.
        Assert.Equal(new[] { "nx1", "nx2" }, factory.Create("nx1").Select(e => e.Id));
    }
}
