/*
 * Checks DRIVE-CLiQ topology connectors against lines prepared by hand, and the value equality of
 * DQ data types. Endpoints come from a helper with the listed ports, connections are added to the
 * single line of a TopologyState, and then one connector or more runs and the connection list is
 * inspected. The last test expects clones to equal their source, and SZDouble values 1.5 and
 * 1.5001 with the same second argument to compare equal inside sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.MotorModule;
using Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.TerminalModule;
using Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Sinumerik828D;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.Converter.DQ.Tests;

public class DQTopologyConnectorAndEqualityTests
{
    /// <summary>
    /// All ports share the same connector and speed and every endpoint is cabinet-internal, so only
    /// device types and port names tell connections apart.
    /// </summary>
    private static DriveCliqEndpoint Endpoint(string id, EndpointDevice device, params Port[] ports) =>
        new(id)
        {
            EndpointDevice = device,
            IsCabinetInternal = true,
            Ports = ports.Select(p => new DriveCliqPort(p, DriveCliqConnector.RJ45SocketIP20, Speed.Megabit)).ToArray(),
        };

    /// <summary>
    /// A motor module of device type SMM with ports X200 to X202 and one servo axis named after the
    /// module id.
    /// </summary>
    private static DriveCliqEndpoint ServoModule(string id)
    {
        var props = new PropertyStorage();
        props.AddOrSet(EndpointProperties.Axes, new AxesForDriveCliq(new AxisForDriveCliq
        {
            Id = id + "-axis", ControlMode = ControlMode.Servo, PerformanceLevel = PerformanceLevel.Xxlow
        }));
        // The with expression copies the built endpoint and attaches the axis properties.
        return Endpoint(id, EndpointDevice.SMM, Port.X200, Port.X201, Port.X202) with { AdditionalProps = props };
    }

    [Fact]
    public void A_module_is_not_put_on_the_control_unit_port_that_already_starts_its_line()
    {
        // The line runs CU X100 -> motor module, whose first downlink port already feeds an encoder module.
        var cu = Endpoint("cu", EndpointDevice.S120_CU320_2, Port.X100);
        var servo = ServoModule("mm-1");
        var smc = Endpoint("smc", EndpointDevice.SMC20, Port.X500);
        var nextServo = ServoModule("mm-2");
        var tm54f = Endpoint("tm54f", EndpointDevice.TM54F, Port.X500, Port.X501);
        // Assert.Single on Lines fails if the state builds more than one line from these
        // endpoints.
        var state = new TopologyState([cu, servo, smc, nextServo, tm54f]);
        var line = Assert.Single(state.Lines);
        line.AddConnection(cu, Port.X100, servo, Port.X200);
        line.AddConnection(servo, Port.X201, smc, Port.X500);

        // The safety terminal module is connected first and the second servo module after it;
        // neither may add a second connection from cu X100.
        new CombiTMSafetyConnector().Connect(tm54f, state);
        new ServoDefaultConnector().Connect(nextServo, state);

        // Exactly one connection may start at cu X100: the one added by hand to the first motor
        // module.
        Assert.Single(state.Connections, c => c.ModuleEndDevice.Id == "cu" && c.ModuleEndPort == Port.X100);
    }

    [Fact]
    public void A_terminal_module_goes_only_on_the_last_port_of_a_line_module()
    {
        // The last downlink port of the booksize line module is taken, the ones before it are free.
        var cu = Endpoint("cu", EndpointDevice.S120_CU320_2, Port.X100);
        // Booksize construction is set through with, and the endpoint keeps its four ports.
        var alm = Endpoint("alm", EndpointDevice.ALM, Port.X200, Port.X201, Port.X202, Port.X203) with
        {
            TypeOfConstruction = TypeOfConstruction.Booksize
        };
        var smc = Endpoint("smc", EndpointDevice.SMC20, Port.X500);
        var tm31 = Endpoint("tm31", EndpointDevice.TM31, Port.X500, Port.X501);
        var state = new TopologyState([cu, alm, smc, tm31]);
        var line = Assert.Single(state.Lines);
        line.AddConnection(cu, Port.X100, alm, Port.X200);
        // X203, the last port, is taken by the encoder module, while X201 and X202 stay free.
        line.AddConnection(alm, Port.X203, smc, Port.X500);

        new TMStandardConnector().Connect(tm31, state);

        // The terminal module must not be put on the free earlier ports either, so no connection
        // may join alm to tm31.
        Assert.DoesNotContain(state.Connections, c => c.ModuleEndDevice.Id == "alm" && c.MotorEndDevice.Id == "tm31");
    }

    [Fact]
    public void DQ_values_that_compare_equal_are_found_in_a_set_and_a_cloned_hub_equals_its_source()
    {
        // CreationTime is set, so the clone has to carry it for equality to hold.
        var hub = new DriveCliqHub("hub-1", "Hub 1", "6SL3055-0AA00-6AA1", DriveCliqHubType.DMC20, "")
        {
            CreationTime = new DateTime(2024, 5, 1, 8, 0, 0, DateTimeKind.Utc)
        };
        var articles = new HashSet<DriveCliqConnectionArticle>
        {
            new("a-1", "6FX5002-2DC10-1BA0", ArticleAtConnectionType.BasicCable, false, "p-1", new SZDouble(1.5, 3), Speed.Megabit)
        };
        var data = new HashSet<DriveCliqAdditionalArticleData>
        {
            new("Cable", new SZDouble(1.5, 3), new SZDouble(2.5, 3), "", true)
        };

        // The clone is compared by value, so a copy that loses any compared field fails here.
        Assert.Equal(hub, hub.Clone());
        // The looked-up article differs from the stored one only in 1.5001 against 1.5, so the set
        // must find it under the type's equality.
        Assert.Contains(new DriveCliqConnectionArticle("a-1", "6FX5002-2DC10-1BA0", ArticleAtConnectionType.BasicCable, false, "p-1",
            new SZDouble(1.5001, 3), Speed.Megabit), articles);
        // Same for the additional article data, with both values shifted by 0.0001.
        Assert.Contains(new DriveCliqAdditionalArticleData("Cable", new SZDouble(1.5001, 3), new SZDouble(2.5001, 3), "", true), data);
    }
}
