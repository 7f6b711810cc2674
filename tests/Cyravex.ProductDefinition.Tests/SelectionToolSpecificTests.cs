/*
 * Exercises device-specific helpers on small solution graphs: the rack and slot names of an
 * ET200_ISP device with a redundant interface module, the axis and kinematics counts of the motion
 * control service, finding a device's Sizer project through its connections, and the number of
 * selectivity modules a power supply needs. CreateGraph gives each test a solution, a project and
 * one device of the requested type.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Specific.DriveTechnology;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Xunit;
using IspHelper = Cyravex.Business.SelectionTool.Specific.IoSystems.Isp.Helper;
using PowerSupplyHelper = Cyravex.Business.SelectionTool.Specific.PowerSupplies.Helper;

namespace Cyravex.ProductDefinition.Tests;

/// <summary>
/// The device specific logic of part 032 that the selection tool's services call.
/// </summary>
public class SelectionToolSpecificTests
{
    private static (ISolutionGraph Graph, Project Project, Device Device) CreateGraph(string deviceType)
    {
        var graph = SolutionFactory.CreateGraph();
        graph.Add(SolutionFactory.CreateSolution("Plant"));
        var project = graph.CreateProject(graph.GetSolution(), "Line 1");
        return (graph, project, graph.CreateDevice(project, "Device_1", deviceType));
    }

    [Fact]
    public void IoSystemRackGetsTheProfibusSlotNamesOfItsRedundancy()
    {
        var (graph, _, device) = CreateGraph("ET200_ISP");
        // Setting this device attribute to "True" switches on redundancy, which decides which slot
        // names the rack gets.
        device["RedundantInterfacemodule"] = bool.TrueString;

        var rack = IspHelper.CreateRack(device, graph);

        var slots = rack.GetSlots(graph).ToList();
        // The rack's slots match, name for name and in order, what AllProfibusSlotNames returns
        // for the same device.
        Assert.Equal(IspHelper.AllProfibusSlotNames(device), slots.Select(slot => slot.Name));
        Assert.Equal(["1", "2", "3", "4"], slots.Take(4).Select(slot => slot.Name));
        Assert.True(IspHelper.IsPowerSupplySlot(slots[0]));
        Assert.True(IspHelper.IsInterfaceModuleSlot(slots[2]));
        // Slot "1" is a power supply slot, slot "3" an interface module slot and slot "4" another
        // kind of slot.
        Assert.True(IspHelper.IsOtherSlot(slots[3]));
    }

    /// <summary>
    /// Test double that reports its count of connected axes only for the one axis type it was
    /// created for, 0 for every other type, and never any axes with safety flags.
    /// </summary>
    private sealed class ConnectedAxes(string axisType, int count) : IMotionControlAxisAccessor
    {
        public int GetConnectedAxesCount(Device device, string type) => type == axisType ? count : 0;
        public int GetAxesWithSafetyFlagsCount(Device device) => 0;
    }

    [Fact]
    public void MotionControlCountsConfiguredAndConnectedAxes()
    {
        var (_, _, device) = CreateGraph("S7_1500");
        device["Kinematic2AxisNumber"] = "1";
        var provider = new MotionControlAccessorProvider();
        // Two providers are registered, each answering for a single type, so the service has to
        // add up the answers of all providers.
        provider.Providers.Add(new ConnectedAxes("Kinematic3AxisNumber", 2));
        provider.Providers.Add(new ConnectedAxes("SuperTrakShuttlesNumber", 4));
        var service = new MotionControlService(provider);

        // The configured Kinematic2AxisNumber of 1 plus the 2 connected Kinematic3AxisNumber axes
        // gives 3.
        Assert.Equal(3, service.TotalConfiguredKinematics(device).AsInt());
        // Adding the 4 connected SuperTrakShuttlesNumber shuttles to those 3 gives 7.
        Assert.Equal(7, service.TotalConfiguredTechnologiesWithAxisUse(device).AsInt());
        Assert.True(service.HasKinematicsUpTo4D(device));
        Assert.False(service.HasKinematicsMoreThan4D(device));
    }

    [Fact]
    public void DriveTechnologyFindsTheSizerProjectOfALinkedDevice()
    {
        var (graph, project, device) = CreateGraph("SizerProject");
        var sizerProject = graph.CreateProject(graph.GetSolution(), "Drives");
        var other = graph.CreateProject(graph.GetSolution(), "Other");
        var link = SolutionFactory.CreateConnection();
        link.ConnectionType = "Sizer";
        // Only the connection of type Sizer counts; the Documentation connection to another
        // project must be ignored.
        ConnectionHelper.Add(graph, link, device, sizerProject);
        var otherLink = SolutionFactory.CreateConnection();
        otherLink.ConnectionType = "Documentation";
        ConnectionHelper.Add(graph, otherLink, device, other);

        Assert.Same(sizerProject, DriveTechnologyHelper.GetGroupForSizerDevices(graph, device));
        // A second device with no Sizer connection gives null.
        Assert.Null(DriveTechnologyHelper.GetGroupForSizerDevices(graph, graph.CreateDevice(project, "Device_2", "SizerProject")));
    }

    [Fact]
    public void PowerSupplyNeedsOneSelectivityModulePerStartedGroupOfDistributions()
    {
        // 99 distributions in groups of 33 make exactly 3 groups, so 3 modules are needed.
        Assert.Equal(3, PowerSupplyHelper.CalculateRequiredSelectivityModuleCount(33, 99));
        // In groups of 40, 99 distributions fill 2 groups and start a third (99 / 40 = 2.475), and
        // that started group still needs its own module, so the result is 3 again.
        Assert.Equal(3, PowerSupplyHelper.CalculateRequiredSelectivityModuleCount(40, 99));
    }
}
