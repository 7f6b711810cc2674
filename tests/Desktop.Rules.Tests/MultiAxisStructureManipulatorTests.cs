/*
 * Checks that removing axes from a multi-axis group takes the DC link's line module along only
 * when every axis of that DC link leaves. The fakes form a small graph: two axes whose parent is
 * one DC link, and that DC link holds a single line module device. The fake graph records every
 * item passed to Remove in one list. The manipulator is created by reflection from the adapter
 * assembly with three null constructor arguments and is called twice on the same graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Desktop.Multiaxis.Plugin.Types.MultiAxisGroup;
using Desktop.Project.PlugIn.Interfaces;
using Shared.Base.GuidPool;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Rules.Tests;

/// <summary>
/// 191's multi-axis structure manipulator, as 186's MultiAxis calls it when axes of a multi-axis group become single axes.
/// </summary>
public class MultiAxisStructureManipulatorTests
{
    [Fact]
    public void Axes_leaving_a_dc_link_take_its_line_module_only_when_no_other_axis_stays()
    {
        // Declared as null before the axes so that their GetParent lambda captures the variable.
        // It is assigned to the DC link fake further down, and from then on GetParent returns that
        // DC link.
        IExtensibleGroup dcLink = null;
        IExtensibleGroup Axis(string id) => Fake<IExtensibleGroup>.Of((name, _) => name switch { "get_Id" => id, "GetParent" => dcLink, "GetDevices" => Array.Empty<IDevice>(), _ => null });
        var axes = new[] { Axis("axis-1"), Axis("axis-2") };
        // The device type is built through its non-public constructor from the line module device
        // type id, so the line module fake can be recognised by its type.
        var deviceType = (DeviceType)Activator.CreateInstance(typeof(DeviceType), BindingFlags.NonPublic | BindingFlags.Instance, null, [Guids4Plugin.LineModuleDeviceTypeId.ToString()], null);
        var lineModule = Fake<IDevice>.Of((name, _) => name == "get_DeviceType" ? deviceType : null);
        dcLink = Fake<IExtensibleGroup>.Of((name, _) => name switch { "GetGroups" => axes, "GetDevices" => new[] { lineModule }, _ => null });
        var multiAxis = Fake<IExtensibleGroup>.Of((name, _) => name == "get_Type" ? MultiAxisGroupType.GetInstance() : null);
        var removed = new List<object>();
        var graph = Fake<IGraph>.Of((name, args) =>
        {
            if (name == "Remove")
            {
                removed.AddRange((IEnumerable<object>)args[0]);
            }

            // GetExtensibleGroup resolves an id by searching the two axes; an unknown id gives
            // null.
            return name == "GetExtensibleGroup" ? axes.FirstOrDefault(a => a.Id == (string)args[0]) : null;
        });
        var manipulator = (IMultiAxisStructureManipulator)Activator.CreateInstance(
            typeof(Desktop.Project.Infrastructure.Adapter.Project).Assembly.GetType("Desktop.Project.Infrastructure.Adapter.MultiAxisStructureManipulator")!, [null, null, null]);

        // Only axis-1 leaves while axis-2 stays in the DC link, so the line module must not be
        // among the removed items.
        manipulator.RemoveAxesFromMultiAxis(graph, multiAxis, ["axis-1"]);
        Assert.DoesNotContain(lineModule, removed);

        // The removed list still holds the first call's items. The line module must appear only
        // once both axes have left.
        manipulator.RemoveAxesFromMultiAxis(graph, multiAxis, ["axis-1", "axis-2"]);
        Assert.Contains(lineModule, removed);
    }
}
