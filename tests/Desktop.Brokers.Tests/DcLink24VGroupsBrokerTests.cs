/*
 * Checks that the DC-link 24 V group validation strategy raises InputChanged once when it is
 * notified of a change that carries its own DC link's id. The fakes give the DC link, the project
 * and its control electronics empty collections, so the strategy can be built with no axes, line
 * modules, braking modules or control units behind it.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Broker.ValidateDcLink24VGroups;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Brokers.Tests;

public class DcLink24VGroupsBrokerTests
{
    [Fact]
    public void DcLink24VStrategy_RaisesInputChanged_WhenAnAxisIsAssignedToTheDcLink()
    {
        // Any member the handler does not match answers null, while the collection members answer
        // empty collections so code that walks them has nothing to visit.
        var dcLink = Fake<IDCLink>.Of((name, _) => name switch
        {
            "get_Id" => "dcl1",
            "GetAssignedAxes" => Array.Empty<string>(),
            "GetLineModules" => Array.Empty<ILineModule>(),
            "GetBrakingModules" => new List<IBrakingModule>(),
            _ => null
        });
        var controlElectronics = Fake<IControlElectronicsAdapter>.Of((name, _) => name == "GetControlUnits" ? Array.Empty<IControlUnitAdapter>() : null);
        var project = Fake<IReadOnlyProject>.Of((name, _) => name switch
        {
            "GetAxes" => Array.Empty<IReadOnlyAxis>(),
            "get_ControlElectronics" => controlElectronics,
            _ => null
        });
        var strategy = new ValidateDcLink24VGroupsBrokerStrategy(dcLink, project, Fake<IChangeObserver>.Of(), null, null);
        var raised = 0;
        strategy.InputChanged += (_, _) => raised++;

        // The notification's object id equals the fake DC link's get_Id, so exactly one
        // InputChanged call is expected.
        strategy.Notify(new HashSet<OccurredNotifications> { new("dcl1", new HashSet<int> { 80001 }) });

        Assert.Equal(1, raised);
    }
}
