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
using Cyravex.SelectionTool.Program.Navigation.Persistence;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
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
        var drive = graph.CreateDevice(project, "Drive-A", "S7_1500");
        var services = Services(graph);
        var sortService = new ProjectTreeSortService(services);

        var children = sortService.GetSortedChildren(graph, services.NavigationObjectFactory.Create(project)).ToList();

        Assert.IsAssignableFrom<IProjectNavigationCommand>(children[0]);
        var devices = children.OfType<ProjectNavigationDevice>().ToList();
        Assert.Equal(new Identifiable[] { drive, pump }, devices.Select(d => d.Identifiable));
        Assert.All(devices, d => Assert.Same(project, d.Container));

        // The solution lists its project (after its own commands), not the project's devices.
        var solutionChildren = sortService.GetSortedChildren(graph, services.NavigationObjectFactory.Create(graph.GetSolution())).ToList();
        Assert.Contains(solutionChildren, c => c is ProjectNavigationProject && c.Identifiable == project);
        Assert.DoesNotContain(solutionChildren, c => c is ProjectNavigationDevice);
    }

    private static ProjectNavigationServices Services(ISolutionGraph graph)
    {
        var pluginRepository = new Mock<IPluginRepository> { DefaultValue = DefaultValue.Empty }.Object;
        var extensibleGroupRepository = Mock.Of<IExtensibleGroupRepository>();
        var accessorFactory = Mock.Of<IPluginGraphAccessorFactory>();
        var itemConverter = Mock.Of<IProjectTreeItemConverter>();
        var notifier = Mock.Of<IProjectTreeNotifier>();
        return new ProjectNavigationServices(pluginRepository, extensibleGroupRepository, accessorFactory, itemConverter,
            new NavigationViewModelFactory(), Mock.Of<ILocaleAppComponent>(), Mock.Of<ITextAppComponent>(), Mock.Of<IProductService>(),
            Mock.Of<IViolationReceiver>(),
            new NavigationObjectFactory(graph, extensibleGroupRepository, accessorFactory, itemConverter, notifier), notifier,
            Mock.Of<IStatusCalculationService>(), Mock.Of<IProjectNavigationPersistence>(), Mock.Of<IStateMachineClientApplication>());
    }
}
