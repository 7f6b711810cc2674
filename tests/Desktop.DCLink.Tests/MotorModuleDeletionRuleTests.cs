/*
 * Checks the rule that resets an axis's construction type once motor modules leave it. Motor
 * modules are removed from ax-1 and ax-2, but the graph resolves only ax-2, so ax-1 counts as
 * gone. The rule has to carry on to ax-2 and write DCLinkTypeOfConstruction on its DC link
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.DCLink.Infrastructure.Rules;
using Shared.Common.Infrastructure.Commons;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.DCLink.Tests;

public class MotorModuleDeletionRuleTests
{
    [Fact]
    public void Motor_modules_removed_from_two_axes_reset_the_construction_of_the_second_when_the_first_axis_is_gone()
    {
        var stored = new List<string>();
        var connection = Fake<ILogicalConnection>.Of((name, args) =>
        {
            if (name == "SetProperty") stored.Add((string)args[0]);
            return null;
        });
        // ax-2 still has a parent and answers the DC link axis connection query with the
        // connection that records writes.
        var axis2 = Fake<IExtensibleGroup>.Of((name, args) => name switch
        {
            "GetParent" => Fake<IReadOnlyGroup>.Of(),
            "GetLogicalConnections" when (Guid)args[0] == LogicalConnectionGuids.DcLinkAxisConnection => new[] { connection },
            _ => null
        });
        var graph = Fake<IGraph>.Of((name, args) => name == "GetExtensibleGroup" && (string)args[0] == "ax-2" ? axis2 : null);
        // DeviceRemoval and GraphChangeSet have only non-public constructors, so both are built by
        // reflection.
        DeviceRemoval Removal(string axisId) => (DeviceRemoval)Activator.CreateInstance(typeof(DeviceRemoval), BindingFlags.Instance | BindingFlags.NonPublic, null,
            new object[]
            {
                Fake<IReadOnlyDevice>.Of((name, _) => name switch { "get_Id" => "mm-" + axisId, "get_DeviceType" => MotorModuleDeviceType.GetInstance(), _ => null }),
                Fake<IReadOnlyGroup>.Of((name, _) => name == "get_Id" ? axisId : null)
            }, null);
        var constructor = typeof(GraphChangeSet).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic).Single();
        // The change reason becomes Change, removedDevices gets the two removals, and every other
        // parameter gets an empty array of its generic element type.
        var changeSet = (GraphChangeSet)constructor.Invoke(constructor.GetParameters().Select(p =>
            p.ParameterType == typeof(GraphChangeReason) ? GraphChangeReason.Change
            : p.Name == "removedDevices" ? new[] { Removal("ax-1"), Removal("ax-2") }
            : (object)Array.CreateInstance(p.ParameterType.GetGenericArguments()[0], 0)).ToArray());
        var rule = new UpdateTypeOfConstructionOnMotorModuleDeletionRule();

        Assert.True(rule.When(changeSet));
        rule.Then(graph, changeSet);

        Assert.Contains("DCLinkTypeOfConstruction", stored);
    }
}
