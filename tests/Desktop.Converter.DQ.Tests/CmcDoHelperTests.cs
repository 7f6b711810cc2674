using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Desktop.DQ.UI.Backend.CreateMyConfig;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Converter.DQ.Tests;

/// <summary>
/// The drive-object types that 158's CmcDoHelper gives the Create-My-Config export, written as the dotype attribute
/// of each exported device.
/// </summary>
public class CmcDoHelperTests
{
    private static DriveCliqEndpoint Endpoint(string id, EndpointDevice device, params Port[] ports) => new(id)
    {
        EndpointDevice = device,
        Ports = ports.Select(p => new DriveCliqPort(p, DriveCliqConnector.RJ45SocketIP20, Speed.Megabit)).ToArray(),
    };

    [Fact]
    public void A_TM54F_is_exported_with_its_own_drive_object_type_and_not_the_TM150_one()
    {
        var ncu = Endpoint("ncu", EndpointDevice.Integrated, Port.X100);
        var tm54F = Endpoint("tm54f", EndpointDevice.TM54F, Port.X500);
        var endpoints = new List<DriveCliqEndpoint> { ncu, tm54F };
        var cables = new List<DriveCliqConnection>
        {
            new() { ModuleEndDevice = ncu, ModuleEndPort = Port.X100, MotorEndDevice = tm54F, MotorEndPort = Port.X500 }
        };
        var export = new CmcExport(Fake<IProject>.Of(), "ce-1", [(cables, endpoints)]);
        var bus = export.Document.AppendChild(export.Document.CreateElement("bus"));

        export.AddNcu(ncu, cables, endpoints, bus);

        var terminalModule = (XmlElement)bus.SelectSingleNode("slave/control_unit_ncu/cliq/terminal_module");
        Assert.NotNull(terminalModule);
        Assert.Equal("205", terminalModule.GetAttribute("dotype"));
    }
}
