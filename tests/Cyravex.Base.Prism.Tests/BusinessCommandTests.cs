/*
 * Four tests fill the global Locator with real graphs and Moq fakes, run a business command
 * through Execute, and check what the command did: the transaction calls, where created modules
 * sit in the graph, the graph's connections, and the messages published. Each test calls
 * Locator.Install before its command runs, so every command resolves only the services that test
 * put there. The "ServiceLocator" collection keeps these tests from running in parallel with other
 * classes in that collection, because they all share the same global locator.
 */
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Windows;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>
/// Business commands run in a transaction of the solution graph's app component: a failing command, module creation
/// into a slot, backplane bus links and undo.
/// </summary>
[Collection("ServiceLocator")]
public class BusinessCommandTests
{
    /// <summary>
    /// Every check passes, so Execute gets as far as ExecuteInternal, which throws. This is how the
    /// test reaches the command's failure path.
    /// </summary>
    private sealed class FailingCommand : BusinessCommand
    {
        /// <summary>
        /// The test checks that the transaction was opened with this exact context string.
        /// </summary>
        protected override string CommandActionContext => "Fail";
        protected override bool CanExecuteInternal(object parameter) => true;
        protected override bool CheckExecuteParameter(object parameter) => true;
        protected override CommandResult ExecuteInternal(object parameter) => throw new InvalidOperationException("failed");
        /// <summary>
        /// Left empty so that nothing but the transaction handling runs around the failure.
        /// </summary>
        protected override void ActionAfterTransactionContextAction() { }
    }

    [Fact]
    public void ACommandThatThrowsRollsItsTransactionBack()
    {
        // A loose mock returns default values for every member. The test only uses Verify to see
        // which calls arrived.
        var appComponent = new Mock<ISolutionGraphAppComponent>();
        Locator.Install(new Dictionary<Type, object> { [typeof(ISolutionGraphAppComponent)] = appComponent.Object });

        // The original InvalidOperationException must escape Execute, so the command does not
        // swallow or wrap it.
        Assert.Throws<InvalidOperationException>(() => new FailingCommand().Execute(null));

        // Verify with no Times argument passes if the call happened at least once.
        appComponent.Verify(a => a.OpenTransaction("Fail"));
        appComponent.Verify(a => a.RollbackTransaction());
    }

    [Fact]
    public void EveryArticleInfoForASlotKeepsItsModuleInTheDevice()
    {
        // A real graph with one device, one rack and two empty slots, so parent lookups and
        // IsEmpty work on actual nodes.
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        var device = SolutionFactory.CreateDevice("PLC_1", "S7_1500");
        ProjectHelper.AddDevice(graph, graph.GetProjects(graph.GetSolution()).First(), device);
        var rack = SolutionFactory.CreateRack("Rack");
        device.Add(rack, graph, 0);
        Slot[] slots = [SolutionFactory.CreateSlot("1"), SolutionFactory.CreateSlot("2")];
        rack.Add(slots, graph);

        // The device's modifier plugs into the given slot, or into the rack's first free slot when given none.
        var modifier = new Mock<IDeviceModifier>();
        // The last argument must equal 1, which matches the infos' Multiplier of 1. Any other
        // value gets the loose mock's default return instead of a module.
        modifier.Setup(m => m.AddArticleWithAccessoriesMultiple(It.IsAny<string>(), It.IsAny<IEnumerable<string>>(), It.IsAny<Slot>(), 1))
            .Returns((string mlfb, IEnumerable<string> _, Slot slot, int _) =>
            {
                // Each module is named after the order number it was asked for, so the creation
                // order shows up in CreatedModules.
                var module = SolutionFactory.CreateModule(mlfb);
                (slot ?? slots.First(s => s.IsEmpty())).Add(module, graph);
                // One module is returned for each call.
                return [module];
            });
        // The factory hands back this modifier only for this graph and device. TryFireAllRules is
        // set up to return true.
        Locator.Install(new Dictionary<Type, object>
        {
            [typeof(ISolutionGraph)] = graph,
            [typeof(IDeviceFactoryService)] = Mock.Of<IDeviceFactoryService>(f => f.GetDeviceModifier(graph, device) == modifier.Object),
            [typeof(ISolutionGraphAppComponent)] = Mock.Of<ISolutionGraphAppComponent>(a => a.TryFireAllRules(It.IsAny<object[]>()))
        });

        // The command gets slot "1" as the slot to plug into.
        var command = new CreateModuleCommand { Slot = slots[0] };
        command.ArticleMetaInfos.Add(new ArticleMetaInfo { Mlfb = "CPU", Multiplier = 1, Properties = [] });
        command.ArticleMetaInfos.Add(new ArticleMetaInfo { Mlfb = "DI", Multiplier = 1, Properties = [] });
        command.Execute(null);

        // CreatedModules follows the order of ArticleMetaInfos: CPU first, then DI.
        Assert.Equal(["CPU", "DI"], command.CreatedModules.Select(module => module.Mlfb));
        // Each module sits below a slot and a rack, so the lookup has to climb past both to reach
        // the device.
        Assert.All(command.CreatedModules, module => Assert.Same(device, graph.GetParent<Device>(module)));
    }

    [Fact]
    public void RemovingTheBackplaneBusLinkOfAnInterfaceModuleWithoutLinksLeavesTheGraphAsItIs()
    {
        // A device with a single slot holding one interface module and no connections at all.
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        var device = SolutionFactory.CreateDevice("ET200AL_1", "ET200_AL");
        ProjectHelper.AddDevice(graph, graph.GetProjects(graph.GetSolution()).First(), device);
        var rack = SolutionFactory.CreateRack("Rack");
        device.Add(rack, graph, 0);
        var slot = SolutionFactory.CreateSlot("1");
        rack.Add([slot], graph);
        var interfaceModule = SolutionFactory.CreateModule("IM");
        slot.Add(interfaceModule, graph);
        Locator.Install(new Dictionary<Type, object>
        {
            [typeof(ISolutionGraph)] = graph,
            [typeof(ISolutionGraphAppComponent)] = Mock.Of<ISolutionGraphAppComponent>(a => a.TryFireAllRules(It.IsAny<object[]>()))
        });

        // The link is removed at port 0 of a module that has nothing linked.
        new ConnectBackplaneBusCommand { InterfaceModule = interfaceModule, InterfaceModulePortNumber = 0 }.Execute(null);

        // The command must add no connection and must not fail on the empty case.
        Assert.Empty(graph.GetConnections(interfaceModule));
    }

    [Fact]
    public void UndoPublishesTheInverseMessageOfTheStepItRevertsAndDropsARemovedSelection()
    {
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        var device = SolutionFactory.CreateDevice("PLC_1", "S7_1500");
        ProjectHelper.AddDevice(graph, graph.GetProjects(graph.GetSolution()).First(), device);
        // Each group gets its own message instance, so Verify can tell the two Publish calls
        // apart.
        var earlier = new GraphPatchGroup { State = { InverseActionMessage = Mock.Of<IMessage>() } };
        var reverted = new GraphPatchGroup { State = { InverseActionMessage = Mock.Of<IMessage>() } };

        // Undoing the step that created the selected device removes it again.
        var current = reverted;
        var undoRedo = new Mock<IUndoRedoService>();
        // The lambda reads current on every access. Once Undo runs, the service therefore reports
        // the earlier group, as a real undo stack would.
        undoRedo.Setup(u => u.CurrentPatchGroup).Returns(() => current);
        // Reverting the step removes the device and moves the current group back by one.
        undoRedo.Setup(u => u.Undo()).Callback(() =>
        {
            graph.Remove(device);
            current = earlier;
        });
        var messenger = new Mock<IMessenger>();
        var selection = new Mock<IStateMachineClientBusiness>();
        // The selection still reports the removed device as selected, which is the case the
        // command has to clear.
        selection.Setup(s => s.GetSelectedDevice()).Returns(device);
        Locator.Install(new Dictionary<Type, object>
        {
            [typeof(ISolutionGraph)] = graph,
            [typeof(IUndoRedoService)] = undoRedo.Object,
            [typeof(IMessenger)] = messenger.Object,
            [typeof(IStateMachineClientBusiness)] = selection.Object,
            [typeof(ICommandService)] = Mock.Of<ICommandService>(),
            [typeof(ISolutionGraphAppComponent)] = Mock.Of<ISolutionGraphAppComponent>()
        });

        new UndoCommand().Execute(null);

        // The message that gets published belongs to the group that was current before Undo, which
        // is the step being reverted.
        messenger.Verify(m => m.Publish(reverted.State.InverseActionMessage));
        // The group that becomes current after Undo must not publish anything.
        messenger.Verify(m => m.Publish(earlier.State.InverseActionMessage), Times.Never);
        // With the selected device gone, the selection falls back to the solution.
        selection.Verify(s => s.SelectProject(graph.GetSolution()));
    }
}
