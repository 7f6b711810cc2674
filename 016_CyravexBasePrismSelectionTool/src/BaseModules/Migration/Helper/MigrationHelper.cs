/*
 * Builds the tree of projects, article containers and migratable devices that is offered for
 * migration. It also picks the project that encloses a set of devices and suggests a unique name
 * for a new project. Devices count as migratable only when their type id is in a fixed list, and
 * that same test decides which tree nodes are kept. GetDeviceGraphs cuts the solution graph into
 * one subgraph per device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Graph;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper
{
    public static class MigrationHelper
    {
        private const string DefaultNewProjectNameId = "Migration.DefaultNewProjectPrefix";

        /// <summary>
        /// Device type ids accepted as migration sources. They are compared with an exact,
        /// case-sensitive string match against Device.DeviceTypeId.
        /// </summary>
        private static IEnumerable<string> PossibleSourceDeviceTypes
        {
            get
            {
                yield return "S7_300";
                yield return "S7_400";
                yield return "ET200_S";
                yield return "ET200_M";
            }
        }

        /// <summary>
        /// Recursively mirrors the sorted project tree below parent. The relevant id list is
        /// computed once at the top call and then passed down, so every level filters against the
        /// same set.
        /// </summary>
        public static T CreateTree<T>(Identifiable parent, ISolutionGraph solutionGraph, List<string> relevantNodeIds = null)
            where T : IMigrationTreeViewItem, new()
        {
            relevantNodeIds = relevantNodeIds ?? GetRelevantNodeIdsForMigration(solutionGraph);

            var result = CreateTreeViewItem<T>(parent);
            var sortService = ServiceLocator.Current.GetInstance<IProjectTreeSortService>();

            var parentNavigationObject = ServiceLocator.Current.GetInstance<INavigationObjectFactory>().Create(parent);

            // Children that map to no identifiable (GetIdentifiable returns null) are dropped
            // before the id check, so the check never dereferences null.
            List<IProjectNavigationObject> children = sortService.GetSortedChildren(solutionGraph, parentNavigationObject).Where(child => GetIdentifiable(child) != null).Where(child => relevantNodeIds.Contains(GetIdentifiable(child).Id)).ToList();
            foreach (IProjectNavigationObject child in children)
            {
                IMigrationTreeViewItem childItem = CreateTree<T>(GetIdentifiable(child), solutionGraph, relevantNodeIds);
                childItem.Parent = result;
                result.Children.Add(childItem);
            }

            return result;
        }

        private static T CreateTreeViewItem<T>(Identifiable identifiable) where T : IMigrationTreeViewItem, new()
        {
            var result = new T
            {
                Name = identifiable.Name,
                Id = identifiable.Id
            };

            // Only devices set IsDevice and DeviceTypeName; projects and containers keep the
            // defaults of T.
            var device = identifiable as Device;
            if (device != null)
            {
                result.IsDevice = true;

                result.DeviceTypeName = device.DeviceTypeId;
            }

            return result;
        }

        /// <summary>
        /// Starts at the nearest Project above startingPoint and returns it once no device remains
        /// outside its children. Otherwise it recurses with that project as the new starting point,
        /// so the search climbs project by project. It returns null when no Project lies above.
        /// </summary>
        public static Project GetClosestCommonParent(ISolutionGraph solutionGraph, IEnumerable<Identifiable> devices, Identifiable startingPoint)
        {
            // since all devices are supposed to be on the same project level, we skip Solution / SubSolution and start directly with Project
            var project = solutionGraph.GetParent<Project>(startingPoint);
            if (null == project)
            {
                return null;
            }

            var devicesList = devices.ToList();
            var mustNotBeInParentsChildren = devicesList.Except(solutionGraph.GetChildren<Identifiable>(project, false));
            if (!mustNotBeInParentsChildren.Any())
            {
                return project;
            }

            return GetClosestCommonParent(solutionGraph, devicesList, project);
        }

        /// <summary>
        /// The name is the localized prefix plus the name of the first device's project, or plus
        /// "1" when no devices are given. Projects are counted by substring match, so with a
        /// default name "PLine" and projects "PLine" and "PLine_1", the count is 2 and the result
        /// is "PLine_2".
        /// </summary>
        public static string GetDefaultMigratedProjectName(ISolutionGraph solutionGraph, ITextAppComponent textAppComponent, IEnumerable<Device> devices)
        {
            var result = textAppComponent.GetText(DefaultNewProjectNameId);

            // Materializes the sequence once, so Any and First don't enumerate the source twice.
            var deviceList = devices as IList<Device> ?? devices.ToList();

            var sourceProjectSuffix = deviceList.Any() ? solutionGraph.GetProject(deviceList.First()).Name : "1";
            var defaultName = result + sourceProjectSuffix;
            var numberOfProjectsWithThisName = 
                solutionGraph.GetIdentifiables<Project>().Count(project => project.Name.Contains(defaultName));

            if (numberOfProjectsWithThisName > 0)
            {
                return $"{defaultName}_{numberOfProjectsWithThisName}";
            }

            return defaultName;
        }

        /// <summary>
        /// Maps navigation nodes to devices, projects or article containers; every other kind
        /// yields null and is left out of the tree.
        /// </summary>
        private static Identifiable GetIdentifiable(IProjectNavigationObject navObj)
        {
            if (navObj is IProjectNavigationDevice)
            {
                return (navObj as IProjectNavigationDevice).Device;
            }

            if (navObj is IProjectNavigationProject)
            {
                return (navObj as IProjectNavigationProject).Project;
            }

            if (navObj is IProjectNavigationArticleContainer)
            {
                return (navObj as IProjectNavigationArticleContainer).ArticleContainer;
            }

            return null;
        }

        public static IEnumerable<Device> GetMigratableDevices(ISolutionGraph solutionGraph)
        {
            return GetMigratableDevices(solutionGraph.GetIdentifiables<Device>());
        }

        public static IEnumerable<Device> GetMigratableDevices(IEnumerable<Device> devices)
        {
            return devices.Where(device => PossibleSourceDeviceTypes.Any(migratableDeviceTypeId => migratableDeviceTypeId == device.DeviceTypeId));
        }

        /// <summary>
        /// Collects the id of every migratable device together with the ids of all their parents.
        /// Ids can repeat, but the list is only used for Contains checks, where repeats do no harm.
        /// </summary>
        private static List<string> GetRelevantNodeIdsForMigration(ISolutionGraph solutionGraph)
        {
            List<string> relevantNodeIds = new List<string>();
            var devices = GetMigratableDevices(solutionGraph).ToList();
            foreach (var device in devices)
            {
                relevantNodeIds.Add(device.Id);
                relevantNodeIds.AddRange(devices.SelectMany(device => solutionGraph.GetParents<Identifiable>(device).Select(parent => parent.Id).Distinct().ToList()));
            }
            return relevantNodeIds;
        }

        /// <summary>
        /// The iterator is lazy: each subgraph is built from the outgoing edges of one device only
        /// when it is enumerated, and the exception for a subgraph without a device is also raised
        /// during enumeration.
        /// </summary>
        public static IEnumerable<ISolutionGraph> GetDeviceGraphs(ISolutionGraph solutionGraph)
        {
            var devices = solutionGraph.GetIdentifiables<Device>();
            foreach (var device in devices)
            {
                var subGraph = SolutionFactory.CreateGraph();
                var graph = new GraphFactory();
                graph.CreateSubGraphFromOutgoingEdges(solutionGraph, subGraph, device);
                if (subGraph.GetIdentifiables<Device>().Any() == false)
                {
                    throw new System.Exception("sub graph has no device");
                }
                yield return subGraph;
            }
        }
    }
}
