/*
 * Checks that the axis print helper collects the status messages of an axis and of every device it
 * reaches, in a fixed order. The helper starts from the axis group and finds the load container
 * among its subgroups by the group type property. It finds the mechanical system inside by device
 * type, then asks the project for the axis by the group's id to reach the motion profile, motor
 * and converter. Each id found is handed to the status service, whose fake answers with an info, a
 * none and an error message per id.
 */
using System;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Desktop.Axis.Infrastructure.Printing;
using Desktop.Common.Infrastructure.Commons;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Axis.Tests;

/// <summary>
/// 097's planning notes of an axis, from a small project: an axis whose load container holds a mechanical system, with
/// a motion profile, a motor and a converter. (The format helper that turns them into printed rows is a WPF type.)
/// </summary>
public class AxisPrintingTests
{
    // The host creates status messages and device types; the test plays the host.
    private static StatusMessage Message(string text, CalculationResultType type)
        => (StatusMessage)Activator.CreateInstance(typeof(StatusMessage), BindingFlags.Instance | BindingFlags.NonPublic, null,
            new object[] { text, type, "calc", null, null }, null);

    /// <summary>
    /// Builds a device type through its non-public constructor from the string form of the id. The
    /// mechanical system is recognised by this type.
    /// </summary>
    private static DeviceType Type(Guid id)
        => (DeviceType)Activator.CreateInstance(typeof(DeviceType), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { id.ToString() }, null);

    [Fact]
    public void CollectMessages_GathersThePlanningNotesOfTheAxisAndItsDevices_InPrintOrder()
    {
        var mechanics = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "mech-1",
            "get_DeviceType" => Type(Guids4Plugin.MechanicalSystemDeviceTypeId),
            _ => null
        });
        // Answers the property lookup only for the GroupTypeId key, with the load container type
        // id, so the helper has to read that property to classify the group.
        var loadContainer = Fake<IReadOnlyExtensibleGroup>.Of((name, args) => name switch
        {
            "get_Id" => "load-1",
            "GetProperty" when (string)args[0] == "GroupTypeId" => Guids4Plugin.LoadContainerGroupTypeId.ToString(),
            "GetDevices" => new[] { mechanics },
            _ => null
        });
        var axisGroup = Fake<IReadOnlyExtensibleGroup>.Of((name, _) => name switch
        {
            "get_Id" => "axis-1",
            "GetGroups" => new IReadOnlyGroup[] { loadContainer },
            _ => null
        });
        // The profile is reached only through the load adapter and load group of the axis; its id
        // is the only member answered.
        var profile = Fake<IReadOnlyMotionProfile>.Of((name, _) => name == "get_Id" ? "profile-1" : null);
        var loadGroup = Fake<IReadOnlyLoadGroup>.Of((name, _) => name == "GetMotionProfile" ? profile : null);
        var loadAdapter = Fake<IReadOnlyLoadAdapter>.Of((name, _) => name == "GetLoadGroup" ? loadGroup : null);
        var converter = Fake<IReadOnlyConverter>.Of((name, _) => name == "get_Id" ? "fc-1" : null);
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "GetLoadAdapter" => loadAdapter,
            "GetMotorId" => "motor-1",
            "GetConverter" => converter,
            _ => null
        });
        // Answers only for axis-1, so the helper must look the axis up by the group's own id.
        var project = Fake<IProject>.Of((name, args) => name == "GetAxis" && (string)args[0] == "axis-1" ? axis : null);
        // Gives each string id three messages ending in :info, :none and :error. Any other call,
        // including one with a non-string argument, yields null.
        var status = Fake<ISizerStatusCalculationService>.Of((name, args) => name == "GetMessagesDirect" && args[0] is string id
            ? new[] { Message(id + ":info", CalculationResultType.Info), Message(id + ":none", CalculationResultType.None), Message(id + ":error", CalculationResultType.Error) }
            : null);

        var messages = AxisDataSourceHelper.CollectMessages(axisGroup, project, status);

        // Per id, the error comes before the info and the None message is dropped. Ids run from
        // the mechanics through profile, motor and converter up to the load container and the
        // axis, so the first two entries are mech-1:error and mech-1:info.
        Assert.Equal(
            new[] { "mech-1", "profile-1", "motor-1", "fc-1", "load-1", "axis-1" }.SelectMany(id => new[] { id + ":error", id + ":info" }),
            messages.Select(m => m.Message));
    }
}
