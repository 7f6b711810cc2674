/*
 * Checks that the 24 V test strategy raises InputChanged when its DC link reports a changed axis
 * assignment. The project and DC link fakes return empty collections for axes, control units,
 * assigned axes, line modules and braking modules. That leaves the notification as the only input
 * the strategy reacts to.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.UI.Backend.DcLink24V;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.UI.Backend.Tests;

/// <summary>150's 24 V consumer-group strategy, on plain input.</summary>
public class ConsumerGroup24VStrategyTests
{
    [Fact]
    public void A_change_of_the_DC_link_assignment_recalculates_the_consumer_groups()
    {
        var ce = Fake<IControlElectronicsAdapter>.Of((m, _) => m == "GetControlUnits" ? Array.Empty<IControlUnitAdapter>() : null);
        var project = Fake<IProject>.Of((m, _) => m switch
        {
            "GetProjectGroupId" => "project",
            "GetAxes" => Array.Empty<Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis>(),
            "get_ControlElectronics" => ce,
            _ => null
        });
        // The DC link id dcl-1 must match the id in the notification below.
        var dcLink = Fake<IDCLink>.Of((m, _) => m switch
        {
            "get_Id" => "dcl-1",
            "GetAssignedAxes" => Array.Empty<string>(),
            "GetLineModules" => Array.Empty<Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.ILineModule>(),
            "GetBrakingModules" => new List<IBrakingModule>(),
            _ => null
        });
        // The observer fake ignores registrations; the test hands the notification straight to
        // Notify.
        var strategy = new Tst24VControllerStrategy(project, dcLink, Fake<IDcLink24VConsumerGroupDataCollector>.Of(), Fake<IChangeObserver>.Of());
        var inputChanged = 0;
        strategy.InputChanged += (_, _) => inputChanged++;

        // 80001: 143's DC link notification for a changed axis assignment.
        strategy.Notify(new HashSet<OccurredNotifications> { new("dcl-1", new HashSet<int> { 80001 }) });

        // One notification carrying one code must give exactly one InputChanged.
        Assert.Equal(1, inputChanged);
    }
}
