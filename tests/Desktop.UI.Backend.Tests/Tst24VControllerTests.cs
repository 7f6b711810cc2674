/*
 * Tests the 24 V consumer group view of a multi-axis group. It joins a strategy, a
 * ControllerStateMachine over a faked consumer group service, and the controller, all sharing one
 * change observer. The project, DC link and collector fakes give an empty multi-axis group, so
 * only the service result shapes the consumers. The test pumps posted continuations until
 * ConsumersChanged fires. It then checks the group names, the multi-axis group name and which ids
 * and codes were registered with the observer.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.UI.Backend.DcLink24V;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.UI.Backend.Tests;

/// <summary>
/// The 24 V consumer groups of a multi-axis group (150's Tst24VController and its strategy), joined as 190's
/// DcLinkTst24VModule joins them: strategy, state machine over the consumer-group service, controller.
/// </summary>
public class Tst24VControllerTests
{
    /// <summary>
    /// Builds a consumer with the given number of child consumers named after it ("A-0", "A-1",
    /// ...); with 0 the child array is empty.
    /// </summary>
    private static DcLink24VConsumer Group(string name, int items) => new()
    {
        Name = name,
        Items = Enumerable.Range(0, items).Select(i => new DcLink24VConsumer { Name = $"{name}-{i}" }).ToImmutableArray()
    };

    [Fact]
    public void NonEmptyGroups_AreNumbered_AndTheStrategyWatchesTheDcLink()
    {
        // Each Register call records its second argument as the id and its third as the codes; the
        // first argument is not kept.
        var registrations = new List<(string Id, HashSet<int> Codes)>();
        var observer = Fake<IChangeObserver>.Of((m, args) =>
        {
            if (m == "Register") registrations.Add(((string)args[1], (HashSet<int>)args[2]));
            return null;
        });
        var multiAxis = Fake<IMultiAxis>.Of((m, _) => m switch { "get_Id" => "ma-1", "get_Name" => "Group A", _ => null });
        var ce = Fake<IControlElectronicsAdapter>.Of((m, _) => m == "GetControlUnits" ? Array.Empty<IControlUnitAdapter>() : null);
        // The project finds the multi-axis group, has no axes and no control units, so the
        // collected data stays empty.
        var project = Fake<IProject>.Of((m, _) => m switch
        {
            "GetMultiAxisByChildGroupReq" => multiAxis,
            "GetProjectGroupId" => "project",
            "GetAxes" => Array.Empty<Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis>(),
            "get_ControlElectronics" => ce,
            _ => null
        });
        var dcLink = Fake<IDCLink>.Of((m, _) => m switch
        {
            "get_Id" => "dcl-1",
            "get_ParentId" => "ma-1",
            "GetAssignedAxes" => Array.Empty<string>(),
            "GetLineModules" => Array.Empty<Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.ILineModule>(),
            "GetBrakingModules" => new List<IBrakingModule>(),
            _ => null
        });
        // The variable is declared first so the lambda can capture it, and Clone then returns the
        // same instance.
        IMotorDataFor24v motorData = null;
        motorData = Fake<IMotorDataFor24v>.Of((m, _) => m == "Clone" ? motorData : null);
        var collector = Fake<IDcLink24VConsumerGroupDataCollector>.Of((m, _) => m == "Create"
            ? new ConsumersData { Consumers = [], Smes = [], MotorData = motorData }
            : null);
        // The groups have 2, 0 and 1 items, so B is the only empty group.
        var result = new Get24VConsumerGroupsResult { Consumers = [Group("A", 2), Group("B", 0), Group("C", 1)] };
        // Both the async and the sync request return the same result, whichever path the state
        // machine takes.
        var service = Fake<IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>>.Of((m, _) => m switch
        {
            "RequestAsync" => Task.FromResult(result),
            "RequestSync" => result,
            _ => null
        });
        // Every translated text is the format "Group {0}".
        var globalization = Fake<ISizerGlobalization>.Of((m, _) => m == "GetTranslatedText" ? "Group {0}" : null);

        var context = new LoadControllerTests.PumpContext();
        System.Threading.SynchronizationContext.SetSynchronizationContext(context);
        // The same strategy instance goes to the state machine and to the controller.
        var strategy = new Tst24VControllerStrategy(project, dcLink, collector, observer);
        var controller = new Tst24VController(
            new ControllerStateMachine<IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>, Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>(
                service, strategy, LoadControllerTests.Logging.GetLogger("test")),
            strategy, dcLink, project, observer, globalization);
        var changed = 0;
        controller.ConsumersChanged += (_, _) => changed++;

        controller.Initialize();
        // The test pumps until the first ConsumersChanged, which follows the service result.
        context.PumpUntil(() => changed > 0);

        // Worked example: A and C are non-empty and are numbered 1 and 2 in order through "Group
        // {0}", while the empty B keeps its own name, so C becomes "Group 2" and not "Group 3".
        Assert.Equal(new[] { "Group 1", "B", "Group 2" }, controller.Consumers.Select(c => c.Name));
        Assert.Equal("Group A", controller.MultiAxisGroupName);
        // The controller watches the group's name; the strategy the DC link's power and module assignments.
        Assert.Contains(registrations, r => r.Id == "ma-1" && r.Codes.Contains(25001));
        Assert.Contains(registrations, r => r.Id == "dcl-1" && r.Codes.IsSupersetOf([80001, 80021, 80022]));
        // Deinitialize ends the controller's lifetime at the end of the test.
        controller.Deinitialize();
    }
}
