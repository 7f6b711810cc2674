/*
 * Builds ProjectNavigationServices over a real NavigationObjectFactory and
 * NavigationViewModelFactory, with the other services mocked. It then checks two jobs of the
 * project tree. First, ProjectTreeSortService lists a project's command before its devices in name
 * order, and lists a solution's projects rather than their devices. Second, a device node accepts
 * a device dropped from another project and reports the move to the tree notifier. The Services
 * helper takes an optional notifier, so a test can verify what the navigation reports to it.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.DragAndDrop;
using Cyravex.SelectionTool.Program.Navigation.Persistence;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Plugin;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// The solution navigation (080) as the shell joins it: ProjectNavigationServices over the real navigation object and view
/// model factories, the project tree sort service listing a project's children.
/// </summary>
public class NavigationTests
{
    [Fact]
    public void ProjectTreeListsTheNewDeviceCommandThenTheProjectsDevicesByName()
    {
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Plant");
        var project = graph.GetProjects(graph.GetSolution()).First();
        var pump = graph.CreateDevice(project, "Pump-B", "ET200_SP");
        // The devices are added out of name order, Pump-B before Drive-A, so the expected order of
        // drive then pump shows the sort.
        var drive = graph.CreateDevice(project, "Drive-A", "S7_1500");
        var services = Services(graph);
        var sortService = new ProjectTreeSortService(services);

        // The sort service takes the project wrapped in a navigation object made by the same
        // factory that the services hold.
        var children = sortService.GetSortedChildren(graph, services.NavigationObjectFactory.Create(project)).ToList();

        // A navigation command comes first, ahead of any device.
        Assert.IsAssignableFrom<IProjectNavigationCommand>(children[0]);
        var devices = children.OfType<ProjectNavigationDevice>().ToList();
        Assert.Equal(new Identifiable[] { drive, pump }, devices.Select(d => d.Identifiable));
        // Each device node holds the project as its container.
        Assert.All(devices, d => Assert.Same(project, d.Container));

        // The solution lists its project (after its own commands), not the project's devices.
        var solutionChildren = sortService.GetSortedChildren(graph, services.NavigationObjectFactory.Create(graph.GetSolution())).ToList();
        Assert.Contains(solutionChildren, c => c is ProjectNavigationProject && c.Identifiable == project);
        Assert.DoesNotContain(solutionChildren, c => c is ProjectNavigationDevice);
    }

    [Fact]
    public void ADeviceDroppedBeforeAnotherMovesToThatDevicesProject()
    {
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Plant");
        var plant = graph.GetProjects(graph.GetSolution()).First();
        var store = graph.CreateProject(graph.GetSolution(), "Store");
        var drive = graph.CreateDevice(plant, "Drive-A", "S7_1500");
        // Drive-A is in Plant and Pump-B is in Store, so dropping Pump-B onto Drive-A crosses from
        // one project to the other.
        var pump = graph.CreateDevice(store, "Pump-B", "ET200_SP");
        var notifier = new Mock<IProjectTreeNotifier>();
        // The notifier goes both to the services and to the navigation object factory, so the move
        // can be verified on it.
        var services = Services(graph, notifier.Object);
        // The tree node of Drive-A: DeviceViewModel's constructor names 283's IPopupService (WPF), so the node is set up
        // as that constructor sets it, without running it.
        var target = (ItemViewModelBase)RuntimeHelpers.GetUninitializedObject(typeof(ItemViewModel).Assembly.GetType(typeof(ItemViewModel).Namespace + ".DeviceViewModel")!);
        // NavigationObject is written through its auto-property's backing field by reflection,
        // which points the node at Drive-A.
        typeof(ItemViewModel).GetField("<NavigationObject>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(target, services.NavigationObjectFactory.Create(drive));
        // SolutionGraph is set the same way, so the node works over the test's graph.
        typeof(ItemViewModelBase).GetField("<SolutionGraph>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(target, graph);
        // What the tree's drop handler hands on when Pump-B is let go at the top edge of Drive-A.
        var drop = new ReceiverData(target, InsertPositions.Top, (0d, 0d), new[] { Tuple.Create(services.NavigationObjectFactory.Create(pump), "Navigation") });

        // The node must accept a device dropped at its top edge before ReceiveData is called.
        Assert.True(target.CanReceiveData(drop));
        target.ReceiveData(drop);

        // Store and Plant are passed in that order: first the project that Pump-B leaves, then the
        // project of Drive-A that it joins.
        notifier.Verify(n => n.NotifyMove(It.IsAny<IEnumerable<IProjectTreeItem>>(), store, plant));
    }

    private static ProjectNavigationServices Services(ISolutionGraph graph, IProjectTreeNotifier? notifier = null)
    {
        // DefaultValue.Empty makes the plugin repository's unset members return empty collections
        // instead of null, so the navigation finds no plug-ins.
        var pluginRepository = new Mock<IPluginRepository> { DefaultValue = DefaultValue.Empty }.Object;
        var extensibleGroupRepository = Mock.Of<IExtensibleGroupRepository>();
        var accessorFactory = Mock.Of<IPluginGraphAccessorFactory>();
        var itemConverter = Mock.Of<IProjectTreeItemConverter>();
        notifier ??= Mock.Of<IProjectTreeNotifier>();
        // The same extensible group repository, accessor factory, item converter and notifier go
        // both to the services and to the navigation object factory, so both work with one set of
        // collaborators.
        return new ProjectNavigationServices(pluginRepository, extensibleGroupRepository, accessorFactory, itemConverter,
            new NavigationViewModelFactory(), Mock.Of<ILocaleAppComponent>(), Mock.Of<ITextAppComponent>(), Mock.Of<IProductService>(),
            Mock.Of<IViolationReceiver>(),
            new NavigationObjectFactory(graph, extensibleGroupRepository, accessorFactory, itemConverter, notifier), notifier,
            Mock.Of<IStatusCalculationService>(), Mock.Of<IProjectNavigationPersistence>(), Mock.Of<IStateMachineClientApplication>());
    }
}
