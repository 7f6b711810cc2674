/*
 * Checks that the cable rules delete a motor's power and signal connections from its axis when the
 * motor is removed, and leave the other containers in place. The engine registers a transaction
 * callback during Initialize. The test captures that callback and calls it with a change set
 * reporting the motor's removal from the axis group. The rule then looks up the group in the
 * graph, reads its containers and passes the ones to drop to Remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Desktop.Cable.Infrastructure.Adapter.Rules;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.PlugIn.Types;
using Shared.Common.Infrastructure.Globalization;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Axis.Tests;

/// <summary>
/// 103's cable rules, run by the adapter rules engine as the drive-sizing plug-in registers them: when the motor of an
/// axis is deleted, the cables that connected it go with it.
/// </summary>
public class CableRulesTests
{
    // The host builds change sets; the test plays the host.
    private static GraphChangeSet DevicesRemoved(params DeviceRemoval[] removals)
    {
        // Uses the one non-public constructor. The change reason gets Change and the
        // removedDevices parameter gets the given removals. Every other parameter gets an empty
        // array of its first generic argument, so each of those must be a generic collection type.
        var constructor = typeof(GraphChangeSet).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic).Single();
        var args = constructor.GetParameters().Select(p =>
            p.ParameterType == typeof(GraphChangeReason) ? GraphChangeReason.Change
            : p.Name == "removedDevices" ? removals
            : (object)Array.CreateInstance(p.ParameterType.GetGenericArguments()[0], 0)).ToArray();
        return (GraphChangeSet)constructor.Invoke(args);
    }

    /// <summary>
    /// Device removals also come only from a non-public constructor, which takes the device and its
    /// former parent group.
    /// </summary>
    private static DeviceRemoval Removal(IReadOnlyDevice device, IReadOnlyGroup parent)
        => (DeviceRemoval)Activator.CreateInstance(typeof(DeviceRemoval), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { device, parent }, null);

    /// <summary>
    /// A container that exposes nothing but its type, the only member the rule is expected to read.
    /// </summary>
    private static IArticleContainer Container(string type)
        => Fake<IArticleContainer>.Of((name, _) => name == "get_ContainerType" ? type : null);

    [Fact]
    public void DeletingTheMotorOfAnAxis_RemovesItsMotorCables_AndKeepsItsEncoderCables()
    {
        var containers = new[] { "PowerConnection", "SignalConnection", "FirstMachineEncoderConnection", "Motor" }.Select(Container).ToArray();
        var removed = new List<string>();
        var axis = Fake<IExtensibleGroup>.Of((name, args) =>
        {
            switch (name)
            {
                case "get_Id": return "axis-1";
                case "GetContainers": return containers;
                // Records the types of the containers passed to Remove, in the order given.
                case "Remove": removed.AddRange(((IReadOnlyArticleContainer[])args[0]).Select(c => c.ContainerType)); return null;
                default: return null;
            }
        });
        var graph = Fake<IGraph>.Of((name, args) => name == "GetExtensibleGroup" && (string)args[0] == "axis-1" ? axis : null);
        // Set when the engine registers with the transaction notification; it stays null until
        // Initialize runs.
        Action<IGraph, GraphChangeSet> onTransaction = null;
        var services = Fake<IBackendServiceContainer>.Of((name, _) => name switch
        {
            "get_Graph" => graph,
            "get_TransactionNotification" => Fake<ITransactionNotification>.Of((n, a) =>
            {
                if (n == "Register") onTransaction = (Action<IGraph, GraphChangeSet>)a[0];
                return null;
            }),
            "get_ChangeTracker" => Fake<IChangeTracker>.Of(),
            "get_SessionStorage" => Fake<IPersistentStorage>.Of(),
            "get_StatusCalculationService" => Fake<IStatusCalculationService>.Of(),
            _ => null
        });
        var engine = new AdapterRulesEngine();
        engine.SetTstServices(services);
        engine.AddRules(new CableRulesProvider(Fake<ISizerGlobalization>.Of()));
        // Must come before the callback is used, since this call is what registers it.
        engine.Initialize();

        var motor = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "motor-1",
            "get_DeviceType" => RotaryMotorDeviceType.GetInstance(),
            _ => null
        });
        // The change set reports only the motor, removed from the axis group.
        onTransaction(graph, DevicesRemoved(Removal(motor, axis)));

        // Exactly these two, in this order; the encoder connection and the Motor container stay.
        Assert.Equal(new[] { "PowerConnection", "SignalConnection" }, removed);
    }
}
