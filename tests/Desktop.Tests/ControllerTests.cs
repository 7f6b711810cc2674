/*
 * Tests two pieces of the controller layer: the load selector controller, which hands device
 * creation to a load adapter, and the static calculator that sums search service states. A
 * recording adapter stores each CreateOrDeleteLoadDevice call, so the test can see which options
 * each CreateDevice call produced. The sum-state cases show which state wins over which, and what
 * the result is when there are no controllers.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.UI.SelectorBackend;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Xunit;

namespace Desktop.Tests;

public class ControllerTests
{
    /// <summary>
    /// Load adapter stub that only records creation calls; all other queries return fixed values or
    /// null.
    /// </summary>
    private sealed class RecordingLoadAdapter : ILoadAdapter
    {
        public readonly List<(Guid DeviceTypeId, MechanicalSystemDefinition Definition, CreateDeviceOptions Options)> Created = [];
        public IReadOnlyLoad4Dimensioning Load4Dimensioning => null;
        public ILoadGroup GetLoadGroup() => null;
        IReadOnlyLoadGroup IReadOnlyLoadAdapter.GetLoadGroup() => null;
        public string GetAxisId() => "axis";
        /// <summary>
        /// HasLoad and HasNoneLoadType follow the recorded calls, so the adapter reports a load
        /// once anything has been created.
        /// </summary>
        public bool HasLoad() => Created.Count > 0;
        public bool HasNoneLoadType() => Created.Count == 0;
        public bool AreMotionProfileAndMechanicsSpecified() => false;
        public void CreateOrDeleteLoadDevice(Guid definitionDeviceTypeId, MechanicalSystemDefinition definition, CreateDeviceOptions options) =>
            Created.Add((definitionDeviceTypeId, definition, options));
    }

    [Fact]
    public void Load_selector_creates_mechanics_and_with_a_traversing_profile_also_the_motion_profile()
    {
        var adapter = new RecordingLoadAdapter();
        IController controller = new LoadSelectorController(adapter);
        var deviceTypeId = Guid.NewGuid();

        // Initialize runs before the two CreateDevice calls, which go through the concrete
        // controller type.
        controller.Initialize();
        ((LoadSelectorController)controller).CreateDevice(deviceTypeId, null, false);
        ((LoadSelectorController)controller).CreateDevice(deviceTypeId, null, true);

        // A false flag must give MechanicsOnly and a true flag MechanicsAndTraversing, in call
        // order, and both calls must carry the device type id that was passed in.
        Assert.Equal([CreateDeviceOptions.MechanicsOnly, CreateDeviceOptions.MechanicsAndTraversing], adapter.Created.ConvertAll(c => c.Options));
        Assert.All(adapter.Created, c => Assert.Equal(deviceTypeId, c.DeviceTypeId));
    }

    [Fact]
    public void Sum_state_of_controllers_lets_a_failure_outweigh_successes_and_running_outweigh_done()
    {
        // Failed wins over both succeeded and running.
        Assert.Equal(SearchServiceState.ServiceFailed, SearchServiceStateSumStateCalculator.GetSumControllerState(
            [SearchServiceState.ServiceSucceeded, SearchServiceState.ServiceFailed, SearchServiceState.ServiceIsRunning]));
        // Without a failure, running wins over succeeded.
        Assert.Equal(SearchServiceState.ServiceIsRunning, SearchServiceStateSumStateCalculator.GetSumControllerState(
            [SearchServiceState.ServiceSucceeded, SearchServiceState.ServiceIsRunning]));
        // An empty list of states gives __Uninitialized__.
        Assert.Equal(SearchServiceState.__Uninitialized__, SearchServiceStateSumStateCalculator.GetSumControllerState([]));
    }
}
