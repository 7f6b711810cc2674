/*
 * Exercises motor devices and the drive system against fakes that answer calls by member name: the
 * drive-train network update on a graph, the paste check for a motor moved between axes of
 * different drive types, the reset controller reacting to its converter strategy's events, a
 * details-view strategy before any result, and hashing of navigation information. WithProperties
 * keeps a graph object's properties in a plain dictionary, so what one call writes a later
 * GetProperty reads back. The reset test raises the captured events only after Initialize has run,
 * because the handlers it invokes are the ones the controller subscribed.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.UI.Backend.AdapterGearedMotor;
using Desktop.Motor.UI.Backend.DriveSystem.ResetConfigurationController;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;
using IConfigurationStrategy = Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<
    Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationInput,
    Shared.Common.ApplicationServices.General.SS_StartConfiguration.StartConfigurationResult>;

namespace Desktop.Motor.Tests;

/// <summary>
/// Motor devices, their drive-train networks and paste rule (180), and the drive-system reset and details views (181, 182).
/// </summary>
public class MotorDeviceAndDriveSystemTests
{
    /// <summary>A graph object that keeps its properties as the host does, by key.</summary>
    private static T WithProperties<T>(Dictionary<string, string> properties, Func<string, object[], object> other = null) where T : class
        => Fake<T>.Of((name, args) => name switch
        {
            "GetProperty" => properties.GetValueOrDefault((string)args[0]),
            "SetProperty" => properties[(string)args[0]] = (string)args[1],
            "RemoveProperty" => properties.Remove((string)args[0]),
            _ => other?.Invoke(name, args)
        });

    [Fact]
    public void Updating_a_motor_without_an_axis_leaves_the_drive_train_networks_of_other_axes()
    {
        // Receives the items of every collection passed to the graph's Remove, so an empty list
        // after the update proves nothing was taken out.
        var removed = new List<object>();
        // The graph's only network is a drive-train network whose name ties it to another axis,
        // which is exactly the network the update has to leave in place.
        var otherAxisNetwork = Fake<INetwork>.Of((name, _) => name switch
        {
            "get_Type" => NetworkType.DriveTrain,
            "get_Name" => "axis-7#0",
            _ => null
        });
        // Remove is the only call with a side effect; GetNetworks always returns the single
        // foreign network and every other call returns null.
        var graph = Fake<IGraph>.Of((name, args) =>
        {
            if (name == "Remove")
            {
                removed.AddRange((IEnumerable<object>)args[0]);
            }

            return name == "GetNetworks" ? new List<INetwork> { otherAxisNetwork } : null;
        });
        // An empty property map, so the motor carries no axis or drive-train properties of its
        // own.
        var motor = WithProperties<IDevice>(new());

        graph.UpdateDriveTrainNetworks(motor, false, "", 1);

        Assert.Empty(removed);
    }

    [Fact]
    public void Enabling_the_drive_train_stores_the_flag_on_a_motor_that_had_none()
    {
        // With no networks and no containers, the only visible effect the update can have is on
        // the motor's own properties.
        var graph = Fake<IGraph>.Of((name, _) => name == "GetNetworks" ? new List<INetwork>() : null);
        var motor = WithProperties<IDevice>(new(), (name, _) => name == "GetContainers" ? new List<IArticleContainer>() : null);

        graph.UpdateDriveTrainNetworks(motor, true, "", 1);

        // The fake keeps state only in its dictionary, so a true result here can only come from a
        // value the update wrote through SetProperty.
        Assert.True(motor.IsDriveTrainConfigured());
    }

    [Fact]
    public void An_extra_low_voltage_motor_cannot_be_pasted_into_a_low_voltage_axis()
    {
        // Properties are stored as text, so the enum's integer value is written as its decimal
        // string, as the host stores it.
        var motorAxis = WithProperties<IReadOnlyExtensibleGroup>(new() { ["AxisDriveType"] = ((int)AxisDriveType.ExtraLowVoltageExternalAxis).ToString() });
        // GetGroup is the only call this motor answers; it is how the permission finds the axis
        // the motor currently sits in.
        var motor = Fake<IReadOnlyDevice>.Of((name, _) => name == "GetGroup" ? motorAxis : null);
        // The target axis differs from the motor's axis in AxisDriveType and also has
        // PortfolioSelectionVisited set to "True".
        var targetAxis = WithProperties<IReadOnlyExtensibleGroup>(new()
        {
            ["PortfolioSelectionVisited"] = "True",
            ["AxisDriveType"] = ((int)AxisDriveType.SingleAxis).ToString()
        });

        // The tree group answers only the Group getter, which is how CanPaste reaches the target
        // axis's properties.
        var canPaste = new MotorDevicePermission(motor).CanPaste(Fake<IProjectTreeGroup>.Of((name, _) => name == "get_Group" ? targetAxis : null));

        Assert.False(canPaste);
    }

    [Fact]
    public void The_drive_system_reset_reports_success_once_the_converter_result_is_saved()
    {
        // Captures the handlers the controller subscribes to the converter strategy's events,
        // keyed by accessor name, so the test can raise them directly.
        var handlers = new Dictionary<string, EventHandler>();
        // The converter fake reads these locals on every call, so reassigning them changes what
        // the controller sees the next time it asks.
        var converterState = SearchServiceState.Initial;
        StartConfigurationResult converterResult = null;
        var motorStrategy = Fake<IConfigurationStrategy>.Of((name, _) => name == "GetStateOfInputs" ? ValidationState.Failed : null);
        // The assignment expression stores the handler and also yields it as the fake's return
        // value, which an event add accessor ignores.
        var converterStrategy = Fake<IConfigurationStrategy>.Of((name, args) => name switch
        {
            "add_ResultChanged" or "add_StateChanged" => handlers[name] = (EventHandler)args[0],
            "get_Result" => converterResult,
            "get_State" => converterState,
            "GetStateOfInputs" => ValidationState.Failed,
            _ => null
        });
        var axis = Fake<IAxis>.Of((name, _) => name == "GetMotor" ? Fake<IMotor>.Of() : null);
        var service = Fake<IServiceBase<StartConfigurationInput, StartConfigurationResult>>.Of();
        // Each strategy is paired with the same fake service, one wrapper for the motor side and
        // one for the converter side.
        var controller = new DriveSystemResetConfigurationController(axis, motorStrategy, converterStrategy,
            new(service, motorStrategy, null), new(service, converterStrategy, null));
        // The events below are raised only after this call, once the controller's handlers have
        // been captured; before that the dictionary would have no keys and the lookups would throw
        // KeyNotFoundException.
        controller.Initialize();

        // The state machine reports the result first and then the state, as a finished service does.
        converterResult = new StartConfigurationResult();
        // get_Result reads converterResult at the moment of the call, so it is assigned before the
        // event is raised for the handler to see it.
        handlers["add_ResultChanged"](converterStrategy, EventArgs.Empty);
        converterState = SearchServiceState.ServiceSucceeded;
        handlers["add_StateChanged"](converterStrategy, EventArgs.Empty);

        Assert.Equal(SearchServiceState.ServiceSucceeded, controller.State);
    }

    [Fact]
    public void The_adapter_geared_details_view_reads_no_data_id_before_the_first_result()
    {
        // Only the axis is given; every other dependency is null or false and no service has
        // produced a result yet.
        var strategy = new AdapterGearedDetailsControllerStrategy(Fake<IAxis>.Of(), null, false, false, null, null, null, null, null);

        Assert.False(strategy.IsDataIdAvailableOnResult);
    }

    [Fact]
    public void Navigation_information_of_an_axis_without_a_load_cycle_goes_into_a_set()
    {
        // Nine of the arguments are null or false, so hashing and comparison have to cope with
        // those empty fields.
        var navigation = new NavigationInformation("axis-1", null, null, null, false, false, false, false, true, false, false);

        // HashSet calls GetHashCode when adding and again when searching, then Equals, so this
        // holds only if both are stable for an instance with null fields.
        Assert.Contains(navigation, new HashSet<NavigationInformation> { navigation });
    }
}
