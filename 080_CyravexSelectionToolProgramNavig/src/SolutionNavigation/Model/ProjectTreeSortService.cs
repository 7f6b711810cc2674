/*
 * Builds the ordered child list of a node in the solution navigation tree and moves nodes within
 * that tree. GetSortedChildren first asks the plugin repository for a subtree. Without one, it
 * lists the article containers under article containers and devices. For a project, it either
 * orders commands, plugin module commands, projects, devices and articles by fixed group and name
 * or, when the project stores a sort list, applies that list by id. The graph passed to
 * GetSortedChildren is kept in a static field that the private helpers read. Move turns the target
 * and drop location into a target project and its current id order, then runs a MoveCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Plugin;
using ISolutionGraph = Cyravex.Business.SelectionTool.Model.ISolutionGraph;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    public class ProjectTreeSortService : IProjectTreeSortService
    {
        #region private Fields

        private readonly IProjectTreeItemConverter _itemConverter;

        private readonly INavigationObjectFactory _navigationObjectFactory;

        private readonly IPluginGraphAccessorFactory _pluginGraphAccessorFactory;

        private readonly IPluginRepository _pluginRepository;

        private readonly IProjectTreeNotifier _projectTreeNotifier;

        /// <summary>
        /// Shared by all instances and overwritten on each GetSortedChildren call.
        /// ConvertPluginObjects, GetArticleContainers and GetAutomaticallySortedChildren query this
        /// graph instead of taking one as a parameter.
        /// </summary>
        private static ISolutionGraph _graph;

        #endregion

        /// <summary>
        /// Takes its five collaborators from the services bundle once; none of them is checked for
        /// null here.
        /// </summary>
        public ProjectTreeSortService(IProjectNavigationServices services)
        {
            _pluginRepository = services.PluginRepository;
            _navigationObjectFactory = services.NavigationObjectFactory;
            _itemConverter = services.ProjectTreeItemConverter;
            _pluginGraphAccessorFactory = services.PluginGraphAccessorFactory;
            _projectTreeNotifier = services.ProjectTreeNotifier;
        }

        #region public methods

        public IEnumerable<IProjectNavigationObject> GetSortedChildren(ISolutionGraph graph, IProjectNavigationObject navigationObject)
        {
            _graph = graph;
            // A non-null plugin subtree takes precedence over every core case below, whatever the
            // node type.
            ProjectTreeInfo pluginObjects = _pluginRepository.GetSubTree(_graph, navigationObject);

            if (pluginObjects != null)
            {
                // Plugin items come first, followed by the article containers directly under the
                // same node.
                IEnumerable<IProjectNavigationObject> pluginSubtreeObjects = ConvertPluginObjects(pluginObjects, navigationObject);
                IEnumerable<IProjectNavigationObject> coreObjects = GetArticleContainers(navigationObject.Identifiable);
                return pluginSubtreeObjects.Concat(coreObjects);
            }

            if (navigationObject.Identifiable is ArticleContainer articleContainer)
            {
                return GetArticleContainers(articleContainer);
            }

            if (navigationObject.Identifiable is Device device)
            {
                return GetArticleContainers(device);
            }

            // A node that is neither an article container, a device nor a project has no core
            // children.
            if (navigationObject.Identifiable is not Project project)
            {
                return Enumerable.Empty<IProjectNavigationObject>();
            }

            // A project with an empty stored sort list is ordered by group and name; otherwise its
            // sort list decides the order.
            if (IsAutomaticallySorted(project))
            {
                return GetAutomaticallySortedChildren(project);
            }

            return GetExplicitlySortedChildren(graph, project);
        }

        public bool IsAutomaticallySorted(IProjectNavigationProject project)
        {
            return IsAutomaticallySorted(project.Project);
        }

        /// <summary>
        /// The target project follows from the drop location, and the current child id order of
        /// that project is passed to the MoveCommand together with both graphs. The command then
        /// runs immediately with a null parameter.
        /// </summary>
        public void Move(ISolutionGraph targetGraph, IProjectNavigationObject objectToMove, IProjectNavigationObject target,
            MoveLocation location, ISolutionGraph sourceGraph)
        {
            // Dropping onto the solution node itself does nothing.
            if (target.Identifiable is Solution)
            {
                return;
            }

            Project targetProject = GetTargetProject(target, location);

            IEnumerable<string> currentChildren = GetCurrentChildren(targetGraph, targetProject);

            var moveCommand = new MoveCommand(targetGraph, objectToMove, targetProject, target, location, currentChildren, sourceGraph);
            moveCommand.Execute(null);
        }

        #endregion

        #region private methods

        private IEnumerable<IProjectNavigationObject> ConvertPluginObjects(ProjectTreeInfo treeInfo, IProjectNavigationObject parent)
        {
            IReadOnlyExtensibleGroup parentAccessor = _pluginGraphAccessorFactory.CreateAccessor(parent.Identifiable) as IReadOnlyExtensibleGroup;

            // Each plugin item becomes a navigation object carrying its own tree modifier, built
            // from the parent group's handler for that item. Select is lazy, so these objects are
            // created when the result is enumerated.
            return treeInfo.Items.Select(pluginItem => ProjectNavigationObjectFactory.CreateFrom(pluginItem, parentAccessor,
                GetTreeModifier(pluginItem, parentAccessor), _graph, _pluginRepository, _itemConverter, _projectTreeNotifier));
        }

        private IEnumerable<IProjectNavigationObject> GetArticleContainers(Identifiable identifiable)
        {
            // Only direct children of type ArticleContainer are listed, each wrapped by the
            // navigation object factory.
            return _graph.GetDirectChildren<ArticleContainer>(identifiable)
                .Select(_navigationObjectFactory.Create);
        }

        /// <summary>
        /// The result order is commands, plugin module commands, sub-projects, devices and article
        /// containers, with the last three groups each sorted by Name. For example, devices B and A
        /// come after project Z, in the order A, B.
        /// </summary>
        private IEnumerable<IProjectNavigationObject> GetAutomaticallySortedChildren(Project project)
        {
            var projects = _graph.GetDirectChildren<Project>(project).Select(_navigationObjectFactory.Create);
            var devices = _graph.GetDirectChildren<Device>(project).Select(_navigationObjectFactory.Create);
            var articles = _graph.GetDirectChildren<ArticleContainer>(project).Select(_navigationObjectFactory.Create);

            IEnumerable<IProjectNavigationObject> commands = GetCommands(project, new DefaultTreeModifier(_itemConverter, _projectTreeNotifier));
            IEnumerable<IProjectNavigationObject> pluginModuleCommands = GetPluginModules(project);

            return commands
                .Concat(pluginModuleCommands)
                .Concat(projects.OrderBy(x => x.Name))
                .Concat(devices.OrderBy(x => x.Name))
                .Concat(articles.OrderBy(x => x.Name));
        }

        /// <summary>
        /// As an iterator, every enumeration yields new command objects. A Solution gets seven
        /// entries in a fixed order; any other project gets only the new-device command.
        /// </summary>
        private static IEnumerable<IProjectNavigationObject> GetCommands(Project project, ITreeModifier modifier)
        {
            if (project is Solution) //Solution commands
            {
                yield return new ProjectNavigationCommand(project, new ShowNewDeviceCommand(), project,
                    TextIds.NewDeviceSolution, modifier, Icons.NewDeviceSolution, null);
                yield return new ProjectNavigationCommand(project, new CreateProjectCommand(), project, TextIds.CreateProject, modifier,
                    Icons.CreateProject, null);
                yield return new ProjectNavigationCommand(project, new ShowOrderListCommand(), project, TextIds.ShowOrderList, modifier,
                    Icons.OrderList, new[] { TextIds.ShowOrderList });
                yield return new ProjectNavigationCommand(project, new ShowDeviceTagCommand(), project, TextIds.EquipmentUnitAndLocations, modifier,
                    Icons.EquipmentIdentifier, new[] { "EquipmentIdentifier" });
                yield return new ProjectNavigationCommand(project, new ShowMigrationWizardCommand(), project,
                    TextIds.MigrationWizard, modifier, Icons.MigrationWizard,
                    new[] { "MigrationWizard" });
                yield return new ProjectNavigationCommand(project, new ShowNetworkConfiguratorCommand(), null, TextIds.NetworkViewer,
                    modifier, Icons.NetworkViewer, new[] { "LogicalNetworkConfigurator", "PhysicalNetworkConfigurator" });
                yield return new ProjectNavigationCommand(project, new ShowNetworkConfiguratorCommand(), "Dc24VoltConfigurator",
                    TextIds.Dc24Volt,
                    modifier, Icons.Dc24Volt, new[] { "Dc24VoltConfigurator" });
            }
            else
            {
                yield return new ProjectNavigationCommand(project, new ShowNewDeviceCommand(), project, TextIds.NewDevice, modifier,
                    Icons.NewDevice, null);
            }
        }

        /// <summary>
        /// Returns the id order the project currently has. Without a stored sort list, this is the
        /// ids from GetSortedChildren. With one, the stored ids come first and ids missing from it
        /// are appended in displayed order. For example, stored [p2, p1] and displayed [cmd, p1,
        /// p2, d1] give [p2, p1, cmd, d1].
        /// </summary>
        private IEnumerable<string> GetCurrentChildren(ISolutionGraph graph, Project project)
        {
            IEnumerable<string> sortedIds = GetSortedChildren(graph, new ProjectNavigationProject(_graph, project, null)).Select(GetId);

            var sortedInfo = ProjectHelper.GetSortList(project);

            if (!sortedInfo.Any())
            {
                return sortedIds;
            }

            IEnumerable<string> newObjects = sortedIds.Except(sortedInfo);

            return sortedInfo.Concat(newObjects);
        }

        /// <summary>
        /// Gets the children of the given project in their manually set order.
        /// </summary>
        /// <param name="graph">The current solution graph.</param>
        /// <param name="project">The selected project.</param>
        /// <returns>An <see cref="IEnumerable{T}" /> of sorted children.</returns>
        /// <remarks>Before sorting, the children are shown in the following order:
        /// - Commands
        /// - Plugin module commands
        /// - Projects
        /// - Devices
        /// - Articles (which currently can't be sorted manually)</remarks>
        private IEnumerable<IProjectNavigationObject> GetExplicitlySortedChildren(ISolutionGraph graph, Project project)
        {
            IEnumerable<IProjectNavigationObject> projects = graph.GetDirectChildren<Project>(project).Select(_navigationObjectFactory.Create);
            IEnumerable<IProjectNavigationObject> devices = graph.GetDirectChildren<Device>(project).Select(_navigationObjectFactory.Create);
            IEnumerable<IProjectNavigationObject> commands = GetCommands(project, new DefaultTreeModifier(_itemConverter, _projectTreeNotifier));
            IEnumerable<IProjectNavigationObject> articles =
                graph.GetDirectChildren<ArticleContainer>(project).Select(_navigationObjectFactory.Create);
            IEnumerable<IProjectNavigationObject> pluginModuleCommands = GetPluginModules(project);

            IEnumerable<IProjectNavigationObject> sortedObjects;
            IReadOnlyList<string> sortList = ProjectHelper.GetSortList(project);

            // In a Solution, only projects and devices follow the sort list, so its commands and
            // plugin module commands stay on top. In other projects, the commands are sorted
            // together with the rest, keyed by their Name.
            if (project is Solution)
            {
                IEnumerable<IProjectNavigationObject> sortableObjects = SortNavigationObjects(sortList, projects.Concat(devices));

                sortedObjects = commands.Concat(pluginModuleCommands).Concat(sortableObjects);
            }
            else
            {
                IEnumerable<IProjectNavigationObject> all = commands.Concat(pluginModuleCommands).Concat(projects).Concat(devices);


                sortedObjects = SortNavigationObjects(sortList, all);
            }

            // Article containers are never matched against the sort list; they always end the
            // list, ordered by Name.
            return sortedObjects.Concat(articles.OrderBy(x => x.Name));
        }

        /// <summary>
        /// Gets all Plugin module navigation commands.
        /// </summary>
        /// <param name="project">The project for which the module should be navigated.</param>
        /// <returns>An <see cref="IEnumerable{T}" /> of <see cref="PluginModuleNavigationCommand" />.</returns>
        private IEnumerable<IProjectNavigationObject> GetPluginModules(Project project)
        {
            // Only the solution node shows plugin module commands, and among all modules only
            // GeneralPluginModule instances are used.
            if (project is not Solution)
            {
                return Enumerable.Empty<IProjectNavigationObject>();
            }

            return _pluginRepository.GetAllModules().OfType<GeneralPluginModule>().Select(mod =>
                new PluginModuleNavigationCommand(project, new NavigateToModuleCommand(), mod, _itemConverter, _projectTreeNotifier));
        }

        /// <summary>
        /// For Inside, the target is returned when it is a project, otherwise its container. For
        /// before or after, the target's container is returned. A target without a container is
        /// cast to Project, which throws InvalidCastException if it is not one.
        /// </summary>
        private static Project GetTargetProject(IProjectNavigationObject targetItem, MoveLocation moveLocation)
        {
            if (moveLocation == MoveLocation.Inside)
            {
                return targetItem.Identifiable as Project ?? targetItem.Container;
            }

            return targetItem.Container ?? (Project)targetItem.Identifiable;
        }

        /// <summary>
        /// The parent group's type supplies the handler that runs for this child item, and the
        /// modifier wraps that handler together with the item converter and tree notifier.
        /// </summary>
        private ITreeModifier GetTreeModifier(IProjectTreeItem item, IReadOnlyExtensibleGroup parent)
        {
            return new PluginWrapperModifier(parent.Type.GetChildTreeExecuteHandler(parent, item), _itemConverter, _projectTreeNotifier);
        }

        /// <summary>
        /// This is the key used in sort lists: commands by their Name, all other nodes by their
        /// Identifiable's Id.
        /// </summary>
        public static string GetId(IProjectNavigationObject obj)
        {
            if (obj is IProjectNavigationCommand)
            {
                return obj.Name;
            }

            return obj.Identifiable.Id;
        }

        /// <summary>
        /// Automatic sorting means the project's stored sort list has no entries.
        /// </summary>
        public static bool IsAutomaticallySorted(Project project)
        {
            return ProjectHelper.GetSortList(project).Count == 0;
        }

        /// <summary>
        /// Places the objects named in sortList first, in list order, skipping ids that have no
        /// object, then appends the rest. For example, sortList [B, X, A] with objects A, B and C
        /// gives B, A, C. ToDictionary throws ArgumentException if two objects share an id.
        /// </summary>
        private static IEnumerable<IProjectNavigationObject> SortNavigationObjects(
            IEnumerable<string> sortList,
            IEnumerable<IProjectNavigationObject> all)
        {
            var idToObjectToSort = all.ToDictionary(GetId);

            List<IProjectNavigationObject> sorted =
                sortList.Where(idToObjectToSort.ContainsKey).Select(d => idToObjectToSort[d]).ToList();

            // The remaining objects are those the sort list does not name.
            IEnumerable<IProjectNavigationObject> unsorted = idToObjectToSort.Values.Except(sorted);

            return sorted.Concat(unsorted);
        }

        #endregion

        /// <summary>
        /// String values passed as the icon argument of the commands built in GetCommands.
        /// </summary>
        private static class Icons
        {
            internal const string NewDevice = "AddDevice_Black";
            internal const string NewDeviceSolution = "Device_Black";
            internal const string CreateProject = "AddFolder_Black";
            internal const string OrderList = "ShoppingCartClosed_Black";
            internal const string EquipmentIdentifier = "EquipmentIdentifier";
            internal const string MigrationWizard = "Export_Black";
            internal const string NetworkViewer = "Networks_Black";
            internal const string Dc24Volt = "DC24V_Black";
        }

        /// <summary>
        /// String values passed as the text argument of those commands; ShowOrderList is also
        /// passed in the last argument of its command.
        /// </summary>
        private static class TextIds
        {
            internal const string MigrationWizard = "Solutions.Migrate";
            internal const string NetworkViewer = "NetworkingViewer";
            internal const string Dc24Volt = "SolutionNavigation.Dc24VConfigurator";
            internal const string NewDevice = "NAVI.SN.6";
            internal const string NewDeviceSolution = "NewDevice";
            internal const string CreateProject = "NAVI.SN.NewProject";
            internal const string ShowOrderList = "OrderList";
            internal const string EquipmentUnitAndLocations = "EquipmentUnitAndLocations";
        }
    }
}
