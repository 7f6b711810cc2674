/*
 * Drives the DC link 24 V controller through a full group generation. The faked view strategy
 * hands over a single row of consumers, the real group creation service builds the groups, and the
 * faked DC link captures what gets saved. The strategy's ResultChanged handler is captured when
 * the controller subscribes, and the test raises it by hand between Initialize and GenerateGroups.
 */
using System;
using System.Collections.Immutable;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.UI.Backend.DcLink24V;
using Shared.Common.ApplicationServices.Commons;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;

namespace Desktop.DCLink.Tests;

/// <summary>
/// 150's 24 V controller (the DC link's 24 V page) generating the 24 V groups through 239's SS_Create24VGroups from the
/// consumers its view data lists, a VSM among them as 146's consumer collector adds it (a consumer without items).
/// </summary>
public class DcLink24VGroupsTests
{
    /// <summary>
    /// Builds a consumer with no items; only the main type and the VSM flag vary between the three
    /// consumers.
    /// </summary>
    private static DcLink24VConsumer Consumer(string id, ArrangementItemType type, bool isVsm = false) =>
        new() { Id = id, Name = id, TypeInfo = new ArrangementItemTypeInfo { MainType = type }, IsVsm = isVsm };

    [Fact]
    public void Generating_the_groups_of_a_DC_link_with_a_VSM_puts_the_terminal_adapter_on_the_first_module_and_leaves_the_VSM_alone()
    {
        // Stays null unless the controller calls SaveGeneratedConsumerGroups.
        ImmutableArray<DcLink24VConsumer>? saved = null;
        var dcLink = Fake<IDCLink>.Of((name, args) =>
        {
            if (name == "SaveGeneratedConsumerGroups") saved = (ImmutableArray<DcLink24VConsumer>)args[0];
            return name == "Get24VConsumerGroups" ? Array.Empty<ConsumerGroup>() : null;
        });
        // The VSM carries the line module type but is flagged, so only its flag sets it apart from
        // the real line module.
        var view = new GetDcLink24VViewDataResult
        {
            Items = [[Consumer("lm", ArrangementItemType.LineModule), Consumer("mm", ArrangementItemType.MotorModule), Consumer("vsm", ArrangementItemType.LineModule, true)]],
            ConsumerBridgeInfos = ImmutableDictionary<string, ConsumerBridgeInfo>.Empty
        };
        EventHandler resultChanged = null;
        var strategy = Fake<IControllerStrategyWithResult<GetDcLink24VViewDataInput, GetDcLink24VViewDataResult>>.Of((name, args) =>
        {
            if (name == "add_ResultChanged") resultChanged = (EventHandler)args[0];
            return name == "get_Result" ? view : null;
        });
        var infrastructure = new ServiceInfrastructure(null, Fake<ISizerLogging>.Of((name, _) => name == "GetLogger" ? Fake<ISizerLogger>.Of() : null));
        var controller = new DcLink24VController(dcLink, strategy, Fake<IControllerStateMachine>.Of(),
            new SS_Create24VGroups(new Create24VGroupsServiceJob(infrastructure), infrastructure), null);
        controller.Initialize();
        // Raises the ResultChanged handler that the controller subscribed during Initialize.
        resultChanged(strategy, EventArgs.Empty);

        controller.GenerateGroups();

        Assert.NotNull(saved);
        // The saved list holds the VSM as its own entry first, then one group for the line module
        // and the motor module.
        Assert.Equal(2, saved.Value.Length);
        var vsm = saved.Value[0];
        Assert.True(vsm.IsVsm);
        Assert.Empty(vsm.Items);
        Assert.Null(vsm.TerminalAdapterPosition);
        var group = saved.Value[1];
        Assert.Equal(new[] { "lm", "mm" }, group.Items.Select(x => x.Id));
        // The terminal adapter sits on the right of the group's first module and on no other
        // consumer.
        Assert.Equal(TerminalAdapterPosition.Right, group.Items[0].TerminalAdapterPosition);
        Assert.Null(group.Items[1].TerminalAdapterPosition);
    }
}
