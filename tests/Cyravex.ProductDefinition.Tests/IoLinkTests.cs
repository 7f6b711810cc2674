/*
 * Builds an IO-Link master and slave joined by an IoLinkDevice connection and checks which slave
 * module GetIoLinkSlaves reports for the master. The master is a module in an ET200_SP device, and
 * the slave device's rack has two slots, of which only the second holds a module.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Xunit;

namespace Cyravex.ProductDefinition.Tests;

/// <summary>
/// The IO-Link helpers of part 032 that the IO-Link rules call.
/// </summary>
public class IoLinkTests
{
    [Fact]
    public void ASlaveWithAnEmptyFirstSlotGivesTheModuleOfItsNextSlot()
    {
        var graph = SolutionFactory.CreateGraph();
        graph.Add(SolutionFactory.CreateSolution("Plant"));
        var project = graph.CreateProject(graph.GetSolution(), "Line 1");
        var master = graph.CreateModule(graph.CreateDevice(project, "Master", "ET200_SP"), "6ES7147-6BG00-0AB0");
        var slave = graph.CreateDevice(project, "Slave", "ET200_AL");
        // Slot "1" is left empty on purpose, so the helper has to move on to slot "2" to find a
        // module.
        var slots = graph.CreateSlots(graph.CreateRack(slave, "Rack"), ["1", "2"]).ToList();
        var module = graph.CreateModule(slots[1], "6ES7141-5AH00-0BA0");
        var connection = SolutionFactory.CreateConnection();
        // The connection type marks this link as IO-Link; ConnectionHelper.Add then joins the
        // master module and the slave device.
        connection.ConnectionType = "IoLinkDevice";
        ConnectionHelper.Add(graph, connection, master, slave);

        // The result is the module in slot "2", not the slave device itself.
        Assert.Equal([module], IoLinkCommandAndRuleHelper.GetIoLinkSlaves(graph, master));
    }
}
