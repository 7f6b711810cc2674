/*
 * Checks that the rule for a cleared line module base type disconnects every affected line module
 * in a single change set, not only the first. Two line module devices change their OrdNmb_Basetype
 * property inside one GraphChangeSet, and that change set is built by reflection. The graph gives
 * one control electronics group whose control unit holds two logical connections, one targeting
 * each line module. Running the rule's Then on the graph and the change set must call Disconnect
 * on both connections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Desktop.CE.Infrastructure.Rules.LineModule;
using Desktop.Converter.PlugIn.Types.LineModule;
using Shared.Common.Infrastructure.Commons;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Rules.Tests;

public class RemoveDeletedLineModuleBaseTypeRuleTests
{
    [Fact]
    public void RemoveDeletedLineModuleBaseTypeRule_DisconnectsEveryLineModule_WhoseBaseTypeWasClearedInOneChangeSet()
    {
        // Line module fake with the given id and the line module device type; other members return
        // null.
        IReadOnlyDevice LineModule(string id) => Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => id,
            "get_DeviceType" => LineModuleDeviceType.GetInstance(),
            _ => null
        });
        var disconnected = new List<string>();
        // Each connection reports a target whose Id is its line module id, and it records that id
        // when Disconnect is called.
        var connections = new[] { "lm-1", "lm-2" }.Select(id => Fake<ILogicalConnection>.Of((name, _) =>
        {
            if (name == "Disconnect") disconnected.Add(id);
            return name == "get_Target" ? Fake<IReadOnlyAccessor>.Of((n, _) => n == "get_Id" ? id : null) : null;
        })).ToArray();
        // GetLogicalConnections answers only for the control-unit-to-line-module connection guid;
        // any other guid falls through to null.
        var controlUnit = Fake<IDevice>.Of((name, args) => name switch
        {
            "GetGroup" => Fake<IGroup>.Of(),
            "GetLogicalConnections" when (Guid)args[0] == LogicalConnectionGuids.ControlUnitLineModuleConnection => connections,
            _ => null
        });
        var controlElectronics = Fake<IExtensibleGroup>.Of((name, _) => name == "GetDevices" ? new[] { controlUnit } : null);
        var graph = Fake<IGraph>.Of((name, _) => name == "GetExtensibleGroups" ? new[] { controlElectronics } : null);
        // Each device change is built through its non-public constructor from the device and the
        // name of the changed property.
        DeviceChange Change(string id) => (DeviceChange)Activator.CreateInstance(typeof(DeviceChange), BindingFlags.Instance | BindingFlags.NonPublic, null,
            new object[] { LineModule(id), "OrdNmb_Basetype" }, null);
        var constructor = typeof(GraphChangeSet).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic).Single();
        // Each constructor parameter is filled by kind. The reason gets Change, deviceChanges gets
        // both device changes, and every other parameter gets an empty array of its first generic
        // argument, so those parameters must be generic.
        var changeSet = (GraphChangeSet)constructor.Invoke(constructor.GetParameters().Select(p =>
            p.ParameterType == typeof(GraphChangeReason) ? GraphChangeReason.Change
            : p.Name == "deviceChanges" ? new[] { Change("lm-1"), Change("lm-2") }
            : (object)Array.CreateInstance(p.ParameterType.GetGenericArguments()[0], 0)).ToArray());

        new RemoveDeletedLineModuleBaseTypeFromSelectionListRule().Then(graph, changeSet);

        // The ids are recorded in the order Disconnect was called, so the assert also expects lm-1
        // before lm-2.
        Assert.Equal(new[] { "lm-1", "lm-2" }, disconnected);
    }
}
