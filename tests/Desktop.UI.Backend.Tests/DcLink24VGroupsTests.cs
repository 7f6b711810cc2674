/*
 * Runs the DC link's 24 V controller over real view-data and group-creation services and checks
 * which consumer groups it saves. The DC link fake records each SaveGeneratedConsumerGroups
 * argument, and a fake collector supplies two capacitor modules with a clearance between them. A
 * pumping synchronization context is installed before the strategy and the state machine are
 * created. The test pumps it until ConsumersChanged fires and only then calls GenerateGroups. The
 * expected result is one save holding two groups split at the clearance, each with its own group
 * id.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.UI.Backend.DcLink24V;
using Shared.Common.ApplicationServices.Commons;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.UI.Backend.Tests;

/// <summary>
/// The 24 V groups of a DC link (150), joined as 190's DcLink24VModule joins them: the view-data strategy and state
/// machine over SS_GetDcLink24VViewData (239, with 241's arrangement item factory), and DcLink24VController, which
/// generates the groups through SS_Create24VGroups. The test hands in the DC link's items as 146's arrangement input
/// collector reads them.
/// </summary>
public class DcLink24VGroupsTests
{
    /// <summary>
    /// Builds an item input whose name equals its id, with no assigned ids and no line module
    /// article containers; subType is set only for the clearance.
    /// </summary>
    private static ArrangementItemInput Item(string id, ArrangementItemType type, Enum subType = null) => new()
    {
        Id = id,
        Name = id,
        TypeInfo = new ArrangementItemTypeInfo { MainType = type, SubType = subType },
        AssignedIds = [],
        LineModuleArticleContainerIds = []
    };

    [Fact]
    public void GeneratedGroups_AreSplitAtAClearance_AndSavedOnTheDcLink()
    {
        var saved = new List<ImmutableArray<DcLink24VConsumer>>();
        // Answers by member name in a switch; SaveGeneratedConsumerGroups records its first
        // argument.
        var dcLink = Fake<IDCLink>.Of((m, args) =>
        {
            switch (m)
            {
                case "get_Id": return "dcl-1";
                case "Get24VConsumerGroups": return Array.Empty<ConsumerGroup>();
                case "GetLineModules": return Array.Empty<Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.ILineModule>();
                case "GetBrakingModules": return new List<IBrakingModule>();
                case "SaveGeneratedConsumerGroups": saved.Add((ImmutableArray<DcLink24VConsumer>)args[0]); return null;
                default: return null;
            }
        });
        // The DC link holds two capacitor modules with a clearance between them.
        var inputs = new[]
        {
            Item("cm-1", ArrangementItemType.CapacitorModule),
            Item("gap", ArrangementItemType.Clearance, ClearanceType.Clearance),
            Item("cm-2", ArrangementItemType.CapacitorModule)
        };
        var collector = Fake<IArrangementInputCollector>.Of((m, _) => m == "GetItemInputs" ? inputs : null);
        var capacitorModule = new CapacitorModuleData("6SL3100-1CE14-0AA0", "", "Capacitor Module", null, null, 100, 20, 1,
            new SZDouble(0.1), new SZDouble(0.38), new SZDouble(0.27), "", "", "");
        // The database returns the same capacitor module data for every GetCapacitorModule call,
        // so both modules get identical data.
        var dcLinkDb = Fake<IDBAdapterForDcLink>.Of((m, _) => m == "GetCapacitorModule" ? capacitorModule : null);
        var infrastructure = new ServiceInfrastructure(null, LoadControllerTests.Logging);
        // The view-data service's job uses an arrangement item factory over the DC link database;
        // its first argument is null.
        var viewData = new SS_GetDcLink24VViewData(new GetDcLink24VViewDataServiceJob(infrastructure, new ArrangementItemFactory(null, dcLinkDb)), infrastructure);
        var createGroups = new SS_Create24VGroups(new Create24VGroupsServiceJob(infrastructure), infrastructure);

        var context = new LoadControllerTests.PumpContext();
        // Set on the current thread before the strategy and state machine exist, so the work they
        // post goes to this context and runs only when pumped.
        System.Threading.SynchronizationContext.SetSynchronizationContext(context);
        var strategy = new GetDcLink24VViewDataControllerStrategy(Fake<IChangeObserver>.Of(), collector, dcLink);
        var stateMachine = new ControllerStateMachine<IServiceBase<GetDcLink24VViewDataInput, GetDcLink24VViewDataResult>, GetDcLink24VViewDataInput, GetDcLink24VViewDataResult>(
            viewData, strategy, LoadControllerTests.Logging.GetLogger("test"));
        // The controller gets the same strategy and state machine as the view-data path and
        // generates groups through createGroups; its last argument is null.
        var controller = new DcLink24VController(dcLink, strategy, stateMachine, createGroups, null);
        var consumersChanged = 0;
        controller.ConsumersChanged += (_, _) => consumersChanged++;

        controller.Initialize();
        // GenerateGroups runs only after the first ConsumersChanged, which signals that the view
        // data has arrived.
        context.PumpUntil(() => consumersChanged > 0);
        controller.GenerateGroups();

        // Items is a list of rows. Flattened, it keeps the input order, clearance included.
        Assert.Equal(new[] { "cm-1", "gap", "cm-2" }, controller.Items.SelectMany(row => row).Select(c => c.Id));
        // Exactly one save, holding two groups.
        var groups = Assert.Single(saved);
        Assert.Equal(2, groups.Length);
        // The clearance belongs to neither group; it only splits cm-1 from cm-2.
        Assert.Equal(new[] { "cm-1" }, groups[0].Items.Select(c => c.Id));
        Assert.Equal(new[] { "cm-2" }, groups[1].Items.Select(c => c.Id));
        // Each generated group carries its own consumer group id.
        Assert.NotEqual(groups[0].ConsumerGroupId, groups[1].ConsumerGroupId);
        // Deinitialize ends the controller after the asserts.
        controller.Deinitialize();
    }
}
