using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Desktop.DQ.UI.Backend.CreateMyConfig;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Converter.DQ.Tests;

/// <summary>
/// 158's Create-My-Config export of an NCU topology (its save dialog is WPF, so the test starts at the NCU bus that
/// ExportCmc fills): an NCU's integrated control unit drives a single motor module, and a terminal module hangs behind it;
/// each device carries its drive-object type.
/// </summary>
public class CmcExportTests
{
    private static DriveCliqEndpoint Endpoint(string id, EndpointDevice device, params Port[] ports) => new(id)
    {
        EndpointDevice = device,
        Ports = ports.Select(p => new DriveCliqPort(p, DriveCliqConnector.RJ45SocketIP20, Speed.Megabit)).ToArray(),
    };

    private static DriveCliqConnection Cable(DriveCliqEndpoint module, Port modulePort, DriveCliqEndpoint motor, Port motorPort) =>
        new() { ModuleEndDevice = module, ModuleEndPort = modulePort, MotorEndDevice = motor, MotorEndPort = motorPort };

    [Fact]
    public void The_NCU_bus_exports_the_single_motor_module_and_the_device_behind_it()
    {
        // Control units arrive as 210's and 238's producers write them: the NCU's drive control as Integrated.
        var ncu = Endpoint("ncu", EndpointDevice.Integrated, Port.X100, Port.X101);
        var motorModule = Endpoint("mm", EndpointDevice.SMM, Port.X200, Port.X201);
        var terminalModule = Endpoint("tm", EndpointDevice.TM31, Port.X500);
        var endpoints = new List<DriveCliqEndpoint> { ncu, motorModule, terminalModule };
        var cables = new List<DriveCliqConnection> { Cable(ncu, Port.X100, motorModule, Port.X200), Cable(motorModule, Port.X201, terminalModule, Port.X500) };
        var export = new CmcExport(Fake<IProject>.Of(), "ce-1", [(cables, endpoints)]);
        var bus = export.Document.AppendChild(export.Document.CreateElement("bus"));

        Assert.Same(ncu, endpoints.GetMainControlUnit());
        export.AddNcu(ncu, cables, endpoints, bus);

        var module = (XmlElement)bus.SelectSingleNode("slave/control_unit_ncu/cliq/motor_module");
        Assert.NotNull(module);
        Assert.Equal(CmcDoHelper.DoType4Mm.ToString(), module.GetAttribute("dotype"));
        Assert.NotNull(module.SelectSingleNode("cliq[@uplink='true']"));
        Assert.NotNull(module.SelectSingleNode("cliq/terminal_module"));
    }

    [Fact]
    public void A_TM54F_is_exported_with_its_own_drive_object_type_and_not_the_TM150_one()
    {
        var ncu = Endpoint("ncu", EndpointDevice.Integrated, Port.X100);
        var tm54F = Endpoint("tm54f", EndpointDevice.TM54F, Port.X500);
        var endpoints = new List<DriveCliqEndpoint> { ncu, tm54F };
        var cables = new List<DriveCliqConnection> { Cable(ncu, Port.X100, tm54F, Port.X500) };
        var export = new CmcExport(Fake<IProject>.Of(), "ce-1", [(cables, endpoints)]);
        var bus = export.Document.AppendChild(export.Document.CreateElement("bus"));

        export.AddNcu(ncu, cables, endpoints, bus);

        var terminalModule = (XmlElement)bus.SelectSingleNode("slave/control_unit_ncu/cliq/terminal_module");
        Assert.NotNull(terminalModule);
        Assert.Equal("205", terminalModule.GetAttribute("dotype"));
    }
}
