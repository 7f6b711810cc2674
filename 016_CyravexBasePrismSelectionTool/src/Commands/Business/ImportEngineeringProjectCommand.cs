/*
 * Imports the engineering project carried by the single SubGraphMetaInfo (a local solution graph)
 * into the global SolutionGraph. Devices whose names already exist globally are resolved by the
 * ProjectImportMode parameter: NewGroup re-identifies the local ones and groups them under a new
 * default project, NoImport drops the local ones, and ReplaceItems removes the global ones. Each
 * mode then follows the same steps: merge location and unit equipment tags, merge child projects
 * by name recursively, attach non-project children as subgraphs, and add connections not yet
 * present. _facts collects what was touched and becomes the CommandResult's facts, device messages
 * and selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.SelectionTool.Helper;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Only runs for exactly one subgraph with no target, and only with a ProjectImportMode
    /// parameter (see CanExecuteInternal).
    /// </summary>
    public sealed class ImportEngineeringProjectCommand : AddSubGraphsCommand
    {
        private const string DefaultImportProjectName = "IPCC.EngineeringProjectImported_DefaultGroupName";
        private const string ConfigurationImported = "IPCC.EngineeringProjectImported";
        private const string CommandContext = "ImportProjectConfiguration";

        /// <summary>
        /// Filled during execution. In every mode the global solution is added first, then
        /// NewGroup's default project, then each identifiable attached as a subgraph.
        /// </summary>
        private readonly IList<IIdentifiable<string>> _facts = new List<IIdentifiable<string>>();

        public ImportEngineeringProjectCommand() => InheritEquipmentIdentifier = false;

        protected override string CommandActionContext => CommandContext;

        /// <summary>
        /// The project is created in the graph passed in (the local graph in NewGroup mode), under
        /// the given solution, with a localized name looked up from the text key.
        /// </summary>
        private Project AddDefaultProject(ISolutionGraph solutionGraph, Solution solution)
        {
            var projectName = TextAppComponent.GetText(DefaultImportProjectName);
            return solutionGraph.CreateProject(solution, projectName);
        }

        private void AddIdentifiables(ISolutionGraph solutionGraph, Project project, IEnumerable<Identifiable> identifiables)
        {
            foreach (var identifiable in identifiables)
            {
                // Each identifiable is cut out of the local graph as its own subgraph and then
                // attached to the global graph under the project.
                var subGraph = solutionGraph.CreateSubGraph(identifiable);
                AddSubGraph(project, subGraph, identifiable);
            }
        }

        private void AddLocalGraph(ISolutionGraph localGraph)
        {
            var localSolution = localGraph.GetSolution();
            var globalSolution = SolutionGraph.GetSolution();

            // Tags are merged before projects and devices are added, so the global solution
            // already holds the combined tag lists when the imported items arrive.
            MergeEquipmentIdentifierTags(globalSolution, localSolution, EquipmentTypeEnum.Location);
            MergeEquipmentIdentifierTags(globalSolution, localSolution, EquipmentTypeEnum.Unit);
            // The local solution is treated as the root project and merged into the global
            // solution's project tree.
            AddProjectsWithIdentifiables(localGraph, globalSolution, localSolution);
        }

        /// <summary>
        /// Called after AddLocalGraph has moved the devices in. It copies the subgraph's
        /// LogicalConnection and Connection associations and skips any edge the global graph
        /// already contains.
        /// </summary>
        private void AddMissingConnections(SubGraphMetaInfo metaInfo)
        {
            var subGraphConnections = GetSubGraphConnections(metaInfo);
            var globalGraph = SolutionGraph;
            foreach (var edge in subGraphConnections)
            {
                if (globalGraph.ExistsEdge(edge))
                {
                    continue;
                }

                globalGraph.AddEdge(edge);
            }
        }

        /// <summary>
        /// Recursive merge. Non-project children of localProject are attached under globalProject.
        /// Each local child project is matched by name among globalProject's direct children. If
        /// there is no match, the local project itself is added to the global graph, and recursion
        /// uses it as both target and source. Example: local Solution&gt;"A"&gt;D1 with global
        /// Solution&gt;"A" puts D1 under the existing global "A". If the global "A" is missing,
        /// local "A" is added and D1 goes under it.
        /// </summary>
        private void AddProjectsWithIdentifiables(ISolutionGraph localGraph, Project globalProject, Project localProject)
        {
            var identifiables = GetChildrenWithoutProjects(localGraph, localProject);
            AddIdentifiables(localGraph, globalProject, identifiables);

            var projects = GetProjects(localGraph, localProject);
            foreach (var childProject in projects)
            {
                var globalProjectFromLocalProject = GetExistingChildrenProjectsByName(globalProject, childProject);
                if (null == globalProjectFromLocalProject)
                {
                    ProjectHelper.AddProject(SolutionGraph, globalProject, childProject);
                    AddProjectsWithIdentifiables(localGraph, childProject, childProject);
                }
                else
                {
                    AddProjectsWithIdentifiables(localGraph, globalProjectFromLocalProject, childProject);
                }
            }
        }

        /// <summary>
        /// Only devices produce a statistics event, tagged with their device type and the import
        /// source.
        /// </summary>
        private void AddStatisticEvent(Identifiable identifiable)
        {
            if (identifiable is Device device)
            {
                var variableData = new Dictionary<string, string> { { "DeviceTypeId", device.DeviceTypeId }, { "Source", "ImportEngineeringProject" } };
                StatisticsService.RecordAsync(StatisticsEventIds.DevicesCreated, variableData, LocaleAppComponent.CurrentCulture.Name);
            }
        }

        private void AddSubGraph(Project project, ISolutionGraph subGraph, Identifiable identifiable)
        {
            var solutionGraphEdge = new IdentifiableAssociation { Source = project, Target = project };
            SolutionGraph.AddSubGraph(subGraph, solutionGraphEdge);
            // The project's last write time is refreshed once per attached item.
            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, project);
            _facts.Add(identifiable);

            AddStatisticEvent(identifiable);
        }

        /// <summary>
        /// Returns false for zero or several meta infos, for a meta info with a target, or for a
        /// parameter that is not a ProjectImportMode.
        /// </summary>
        protected override bool CanExecuteInternal(object parameter)
        {
            if (SubGraphMetaInfos.Count == 1)
            {
                if (null == SubGraphMetaInfos.First().Target)
                {
                    return parameter is ProjectImportMode;
                }
            }

            return false;
        }

        private CommandResult CreateCommandResult()
        {
            // The same list of imported devices feeds both the created and the removed message of
            // the transaction context.
            var devicesCreatedMessage = new DevicesCreatedMessage(this, _facts.OfType<Device>());
            var devicesRemovedMessage = new DevicesRemovedMessage(this, _facts.OfType<Device>());
            var transaction = new TransactionContext(ConfigurationImported, devicesCreatedMessage, devicesRemovedMessage);

            // Since the global solution is always added to _facts before this point in every mode,
            // it is the item selected.
            if (_facts.Any())
            {
                IdentifiableToSelect = _facts.First();
            }

            return new CommandResult { Facts = GetCommandResultFacts(_facts), UnhandleErrors = true, TransactionContext = transaction };
        }

        /// <summary>
        /// NoImport mode. Local devices whose names clash are stripped of network properties and
        /// deleted from the local graph before merging, so the existing global devices stay as they
        /// are.
        /// </summary>
        private CommandResult DoNotImportConflictingDevices(SubGraphMetaInfo metaInfo)
        {
            var localGraph = metaInfo.SubGraph;
            var conflictingDevicesLocal = GetConflictingDevicesLocal(localGraph).ToList();
            var globalSolution = SolutionGraph.GetSolution();

            _facts.Add(globalSolution);
            if (conflictingDevicesLocal.Any())
            {
                RemoveConflictingDevices(localGraph, conflictingDevicesLocal);
            }

            AddLocalGraph(localGraph);
            AddMissingConnections(metaInfo);

            return CreateCommandResult();
        }

        protected override CommandResult ExecuteInternal(object parameter)
        {
            // The cast relies on CanExecuteInternal having accepted only ProjectImportMode values.
            var importMode = (ProjectImportMode)parameter;
            var metaInfo = GetMetaInfo();

            // Any enum value without a handler throws.
            return importMode switch
            {
                ProjectImportMode.NewGroup => ImportConflictingDevicesAsNewGroup(metaInfo),
                ProjectImportMode.NoImport => DoNotImportConflictingDevices(metaInfo),
                ProjectImportMode.ReplaceItems => ReplaceConflictingDevices(metaInfo),
                _ => throw new Exception($"Mode {importMode} is not supported by {nameof(ImportEngineeringProjectCommand)}")
            };
        }

        private static IEnumerable<Identifiable> GetChildrenWithoutProjects(ISolutionGraph localGraph, Identifiable identifiable)
        {
            var localChildren = localGraph.GetDirectChildren<Identifiable>(identifiable);
            // Compares the exact runtime type, so only plain Project instances are excluded; types
            // derived from Project pass through.
            return localChildren.Where(item => item.GetType() != typeof(Project));
        }

        /// <summary>
        /// A conflict is an exact, case-sensitive name match against any global device. Example:
        /// local {M1, m2} against global {M1, M2} gives only M1. The global name sequence is lazy
        /// and is re-enumerated for each local device.
        /// </summary>
        private IEnumerable<Device> GetConflictingDevicesLocal(ISolutionGraph localGraph)
        {
            var devicesLocal = localGraph.GetIdentifiables<Device>().ToList();
            var devicesGlobal = SolutionGraph.GetIdentifiables<Device>();
            var globalDeviceNames = devicesGlobal.Select(globalDevice => globalDevice.Name);
            var conflictingDevices = new List<Device>();

            devicesLocal.ForEach(localDevice =>
                                 {
                                     if (globalDeviceNames.Contains(localDevice.Name))
                                     {
                                         conflictingDevices.Add(localDevice);
                                     }
                                 });

            return conflictingDevices;
        }

        /// <summary>
        /// Reads a JSON list of tags stored as a solution property. A missing property yields an
        /// empty list, and any other equipment type throws.
        /// </summary>
        private IEnumerable<EquipmentTag> GetEquipmentIdentifierTags(Solution solution, EquipmentTypeEnum type)
        {
            switch (type)
            {
                case EquipmentTypeEnum.Location:
                    solution.TryGetValue("EquipmentIdentifierLocations", out var locations);
                    if (locations != null)
                    {
                        return JsonSerializer.Deserialize<List<EquipmentTag>>(locations.ToString());
                    }

                    break;

                case EquipmentTypeEnum.Unit:
                    solution.TryGetValue("EquipmentIdentifierUnits", out var units);
                    if (units != null)
                    {
                        return JsonSerializer.Deserialize<List<EquipmentTag>>(units.ToString());
                    }

                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            return new List<EquipmentTag>();
        }

        private Project GetExistingChildrenProjectsByName(Project globalProject, Project childrenLocalProject) => SolutionGraph.GetDirectChildren<Project>(globalProject).FirstOrDefault(p => p.Name == childrenLocalProject.Name);

        private SubGraphMetaInfo GetMetaInfo() => SubGraphMetaInfos.First();

        private static IEnumerable<Project> GetProjects(ISolutionGraph localGraph, Project localProject) => localGraph.GetDirectChildren<Project>(localProject);

        private IEnumerable<IdentifiableAssociation> GetSubGraphConnections(SubGraphMetaInfo metaInfo)
        {
            var networkConnections = metaInfo.SubGraph.GetIdentifiableAssociations<LogicalConnection>();
            var connections = metaInfo.SubGraph.GetIdentifiableAssociations<Connection>();
            return networkConnections.OfType<IdentifiableAssociation>().Concat(connections);
        }

        /// <summary>
        /// NewGroup mode. Conflicting local devices keep their names but get new AutomationMlId
        /// values. They are then moved under a fresh default project inside the local solution.
        /// That project is later found as a local child project and merged by name like any other.
        /// </summary>
        private CommandResult ImportConflictingDevicesAsNewGroup(SubGraphMetaInfo metaInfo)
        {
            var localGraph = metaInfo.SubGraph;
            var conflictingDevicesLocal = GetConflictingDevicesLocal(localGraph).ToList();
            var localSolution = localGraph.GetSolution();
            var globalSolution = SolutionGraph.GetSolution();

            _facts.Add(globalSolution);

            // Ids are regenerated before the move, while the devices still sit under their
            // original parents.
            ReplaceConflictingDevicesGuids(localGraph, conflictingDevicesLocal);
            var newProject = AddDefaultProject(localGraph, localSolution);
            MoveIdentifiables(localGraph, newProject, conflictingDevicesLocal);

            _facts.Add(newProject);

            AddLocalGraph(localGraph);
            AddMissingConnections(metaInfo);

            return CreateCommandResult();
        }

        /// <summary>
        /// Adds each local tag whose Identifier is not already present, compared case-insensitively
        /// and culture-invariantly. Example: global [A1] with local [a1, B2] gives [A1, B2]. Added
        /// tags join globalTags, so duplicates inside the local list are also dropped. The global
        /// property is rewritten even when nothing was added.
        /// </summary>
        private void MergeEquipmentIdentifierTags(Solution globalSolution, Solution localSolution, EquipmentTypeEnum type)
        {
            List<EquipmentTag> localTags;
            List<EquipmentTag> globalTags;
            string propertyName;

            switch (type)
            {
                case EquipmentTypeEnum.Location:
                    localTags = GetEquipmentIdentifierTags(localSolution, EquipmentTypeEnum.Location).ToList();
                    globalTags = GetEquipmentIdentifierTags(globalSolution, EquipmentTypeEnum.Location).ToList();
                    propertyName = "EquipmentIdentifierLocations";
                    break;
                case EquipmentTypeEnum.Unit:
                    localTags = GetEquipmentIdentifierTags(localSolution, EquipmentTypeEnum.Unit).ToList();
                    globalTags = GetEquipmentIdentifierTags(globalSolution, EquipmentTypeEnum.Unit).ToList();
                    propertyName = "EquipmentIdentifierUnits";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            foreach (var localTag in localTags)
            {
                var exists = globalTags.FirstOrDefault(x => x.Identifier.Equals(localTag.Identifier, StringComparison.InvariantCultureIgnoreCase));
                if (null == exists)
                {
                    globalTags.Add(localTag);
                }
            }

            var serialized = JsonSerializer.Serialize(globalTags);
            globalSolution.SetProperty(propertyName, serialized);
        }

        private static void MoveIdentifiables(ISolutionGraph solutionGraph, Project newProject, IEnumerable<Identifiable> identifiables)
        {
            IGraph graph = solutionGraph;
            foreach (var identifiable in identifiables)
            {
                // The first incoming edge is taken as the device's parent link and replaced by an
                // aggregation edge from the new project. First throws if there is no incoming
                // edge, and any further incoming edges are left untouched.
                var incomingEdgeForEquipment = graph.GetIncomingEdges(identifiable).First();
                var replacementEdge = new IdentifiableAssociation { Source = newProject, Target = identifiable, Aggregation = AggregationType.Aggregation };
                graph.RemoveEdges(incomingEdgeForEquipment.Yield());
                graph.AddEdge(replacementEdge);
            }
        }

        private static void RemoveConflictingDevices(ISolutionGraph solutionGraph, IEnumerable<Device> conflictingDevices)
        {
            foreach (var conflictingDevice in conflictingDevices)
            {
                // Network properties are reset before the device is removed from the graph.
                BusinessCommandHelper.ResetAllNetworkProperties(solutionGraph, conflictingDevice, out _);
                solutionGraph.Remove(conflictingDevice);
            }
        }

        /// <summary>
        /// ReplaceItems mode. Global devices that clash with the import are removed from the global
        /// graph first, so the imported devices take their place.
        /// </summary>
        private CommandResult ReplaceConflictingDevices(SubGraphMetaInfo metaInfo)
        {
            var localGraph = metaInfo.SubGraph;
            var conflictingDevicesGlobal = ImportConflictDevicesHelper.GetConflictingDevicesGlobal(SolutionGraph, localGraph).ToList();
            var globalSolution = SolutionGraph.GetSolution();

            if (conflictingDevicesGlobal.Any())
            {
                RemoveConflictingDevices(SolutionGraph, conflictingDevicesGlobal);
            }

            _facts.Add(globalSolution);

            AddLocalGraph(localGraph);
            AddMissingConnections(metaInfo);

            return CreateCommandResult();
        }

        private static void ReplaceConflictingDevicesGuids(ISolutionGraph localGraph, IEnumerable<Device> conflictingDevicesLocal)
        {
            foreach (var conflictingDeviceLocal in conflictingDevicesLocal)
            {
                conflictingDeviceLocal.SetProperty("AutomationMlId", Guid.NewGuid().ToString());

                // GetChildren is used here rather than GetDirectChildren, so every descendant of
                // the device also gets a new AutomationMlId.
                var conflictingDeviceLocalChildren = localGraph.GetChildren<Identifiable>(conflictingDeviceLocal);

                foreach (var conflictingDeviceLocalChild in conflictingDeviceLocalChildren)
                {
                    conflictingDeviceLocalChild.SetProperty("AutomationMlId", Guid.NewGuid().ToString());
                }
            }
        }
    }
}
